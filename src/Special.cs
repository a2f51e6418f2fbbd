/*
 * Runs the special as a state that stays active until its slot's override is removed. On entry it
 * plays the ult animation, puts MainPlugin.ultOverride on the special slot at Contextual priority
 * and plays a skin-dependent cast sound. After 0.25 s it throws one axe projectile, picked by skin
 * index, for 11 times the body's damage. It then waits until the special slot no longer holds a
 * Contextual override, which SpecialOverride.OnEnter removes. Only then does the authority return
 * to the main state.
 */
using EntityStates;
using R2API.Networking;
using R2API.Networking.Interfaces;
using RoR2;
using RoR2.Projectile;
using UnityEngine;
using UnityEngine.Networking;

namespace Syribex
{
    internal class Special : SyribexSkillState
    {
        /// <summary>
        /// Used only as the animation length; the state ends through the override check in
        /// FixedUpdate, not by time.
        /// </summary>
        private float duration = 0.55f;
        private float fireDelay = 0.25f;
        private bool hasFired;

        private float damageCoefficient = 11f;

        public override void OnEnter()
        {
            base.OnEnter();
            PlayAnimation("Ult, Override", "special", "Special", duration);
            if (skillLocator && skillLocator.special)
            {
                // The presence of this Contextual override is what keeps the state running in
                // FixedUpdate.
                skillLocator.special.SetSkillOverride(this.gameObject, MainPlugin.ultOverride, GenericSkill.SkillOverridePriority.Contextual);
            }
            if (hasSkin)
                AkSoundEngine.PostEvent(Sounds.Play_Syribex_Skin_R_Cast, base.gameObject);
            else
                AkSoundEngine.PostEvent(Sounds.Play_Syribex_R_Cast, base.gameObject);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // The throw does not depend on the override, so it happens once the delay passes even
            // if the override is gone by then.
            if (fixedAge >= fireDelay && !hasFired)
            {
                hasFired = true;
                Fire();
            }
            // Without a skill locator or special slot this condition never passes, so the state
            // does not end here.
            if (skillLocator && skillLocator.special && !skillLocator.special.HasSkillOverrideOfPriority(GenericSkill.SkillOverridePriority.Contextual))
            {
                if (isAuthority)
                {
                    outer.SetNextStateToMain();
                    return;
                }
            }
        }

        void Fire()
        {
            if (isAuthority)
            {
                // For example, 12 body damage × 11 = 132 damage, with force 1500 and a generic
                // damage type, fired from the aim ray origin along its direction.
                FireProjectileInfo fireProjectileInfo = new FireProjectileInfo
                {
                    crit = RollCrit(),
                    damage = characterBody.damage * damageCoefficient,
                    damageColorIndex = DamageColorIndex.Default,
                    force = 1500f,
                    owner = gameObject,
                    position = GetAimRay().origin,
                    procChainMask = default,
                    projectilePrefab = PickAxeProjectile(),
                    rotation = Quaternion.LookRotation(GetAimRay().direction),
                    useFuseOverride = false,
                    useSpeedOverride = false,
                    damageTypeOverride = DamageType.Generic,
                    target = null
                };
                ProjectileManager.instance.FireProjectile(fireProjectileInfo);
            }
        }

        /// <summary>
        /// Same skin-index mapping as Secondary, but to ult axe prefabs; indices outside 0 to 11
        /// give null.
        /// </summary>
        private GameObject PickAxeProjectile()
        {
            switch (characterBody.skinIndex)
            {
                case 0:
                    return Prefabs.ultAxeBaseProjectile;
                case 1:
                    return Prefabs.ultAxeSkin01Projectile;
                case 2:
                    return Prefabs.ultAxeSkin02Projectile;
                case 3:
                    return Prefabs.ultAxeSkin03Projectile;
                case 4:
                    return Prefabs.ultAxeSkin04Projectile;
                case 5:
                    return Prefabs.ultAxeSkin05Projectile;
                case 6:
                    return Prefabs.ultAxeSkin06Projectile;
                case 7:
                    return Prefabs.ultAxeSkin07Projectile;
                case 8:
                    return Prefabs.ultAxeSkin08Projectile;
                case 9:
                    return Prefabs.ultAxeSkin09Projectile;
                case 10:
                    return Prefabs.ultAxeSkin10Projectile;
                case 11:
                    return Prefabs.ultAxeSkin11Projectile;
                default:
                    break;
            }
            return null;
        }

        public override void OnExit()
        {
            base.OnExit();
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.Skill;
        }
    }
}
