/*
 * Runs one skill use as an entity state. On entry it scales its length by attack speed, gives the
 * body a five-second timed buff on the server, plays a skin-dependent cast sound and plays a
 * gesture animation. FixedUpdate throws one axe projectile once 0.15 s have passed. When the
 * scaled duration ends, the authority hands control back to the main state. The projectile prefab
 * is chosen from the body's skin index, and its damage is the body's damage times 3.2 with a
 * slow-on-hit damage type.
 */
using EntityStates;
using RoR2;
using RoR2.Projectile;
using UnityEngine;
using UnityEngine.Networking;

namespace Syribex
{
    internal class Secondary : SyribexSkillState
    {
        /// <summary>
        /// Unscaled length in seconds; the real length is derived from it in OnEnter.
        /// </summary>
        private float baseDuration = 0.75f;
        private float duration;
        /// <summary>
        /// Fixed delay before the throw, not scaled by attack speed.
        /// </summary>
        private float fireDelay = 0.15f;
        /// <summary>
        /// Latches after the first throw so FixedUpdate fires only once per state.
        /// </summary>
        private bool hasFired;

        private float damageCoefficient = 3.2f;

        public override void OnEnter()
        {
            base.OnEnter();
            // Higher attack speed shortens the state, e.g. 0.75 / 1.5 = 0.5 s.
            duration = baseDuration / attackSpeedStat;
            // The timed buff is added only where the server is running.
            if (NetworkServer.active)
            {
                base.characterBody.AddTimedBuff(Prefabs.speedBuff, 5f);
            }

            if (hasSkin)
                AkSoundEngine.PostEvent(Sounds.Play_Syribex_Skin_E_Cast, base.gameObject);
            else
                AkSoundEngine.PostEvent(Sounds.Play_Syribex_E_Cast, base.gameObject);
            
            // Passing the scaled duration keeps the animation in step with the state's length.
            PlayAnimation("Gesture, Override", "utility", "Utility", duration);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (fixedAge >= fireDelay && !hasFired)
            {
                hasFired = true;
                Fire();
            }

            if (fixedAge >= duration && isAuthority)
            {
                outer.SetNextStateToMain();
            }
        }

        void Fire()
        {
            // Only the authority spawns the projectile, so each use throws one axe rather than one
            // per client.
            if (isAuthority)
            {
                // Damage is the body's current damage times 3.2, e.g. 12 × 3.2 = 38.4. The axe
                // starts at the aim ray origin, faces along the ray's direction and hits with
                // force 500.
                FireProjectileInfo fireProjectileInfo = new FireProjectileInfo
                {
                    crit = RollCrit(),
                    damage = characterBody.damage * damageCoefficient,
                    damageColorIndex = DamageColorIndex.Default,
                    force = 500f,
                    owner = gameObject,
                    position = GetAimRay().origin,
                    procChainMask = default,
                    projectilePrefab = PickAxeProjectile(),
                    rotation = Quaternion.LookRotation(GetAimRay().direction),
                    useFuseOverride = false,
                    useSpeedOverride = false,
                    damageTypeOverride = DamageType.SlowOnHit,
                    target = null
                };
                ProjectileManager.instance.FireProjectile(fireProjectileInfo);
            }
        }

        /// <summary>
        /// Maps skin indices 0 to 11 to their own utility axe prefab; any other index gives null.
        /// </summary>
        private GameObject PickAxeProjectile()
        {
            switch (characterBody.skinIndex)
            {
                case 0:
                    return Prefabs.utilityAxeBaseProjectile;
                case 1:
                    return Prefabs.utilityAxeSkin01Projectile;
                case 2:
                    return Prefabs.utilityAxeSkin02Projectile;
                case 3:
                    return Prefabs.utilityAxeSkin03Projectile;
                case 4:
                    return Prefabs.utilityAxeSkin04Projectile;
                case 5:
                    return Prefabs.utilityAxeSkin05Projectile; 
                case 6:
                    return Prefabs.utilityAxeSkin06Projectile;
                case 7:
                    return Prefabs.utilityAxeSkin07Projectile;
                case 8:
                    return Prefabs.utilityAxeSkin08Projectile;
                case 9:
                    return Prefabs.utilityAxeSkin09Projectile;
                case 10:
                    return Prefabs.utilityAxeSkin10Projectile;
                case 11:
                    return Prefabs.utilityAxeSkin11Projectile;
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
