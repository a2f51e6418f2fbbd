/*
 * Throws one axe per primary use. OnEnter scales its timings by attack speed, flips the hand and
 * rolls a crit. From the skin and the spinning-axe buff it then picks the animation, damage
 * coefficient, damage type and projectile. FixedUpdate calls Fire once minFireDelay has passed,
 * and the authority hands off to PrimaryEnd when duration ends. Fire consumes one buff stack on
 * the server, clears a hand flag on AxeBehaviour, and spawns the projectile on the authority. The
 * hand state lives in AxeBehaviour, so it persists between uses.
 */
using EntityStates;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using RoR2.Projectile;

namespace Syribex
{
    internal class Primary : SyribexSkillState
    {
        /// <summary>
        /// Base timings in seconds; OnEnter divides both by attack speed.
        /// </summary>
        private float baseDuration = 0.75f;
        private float baseMinFireDelay = 0.2f;

        /// <summary>
        /// Damage multipliers on base damage; with 12 base damage, a plain throw deals 15.6 and an
        /// empowered throw deals 29.4.
        /// </summary>
        private float damageCoefficient = 1.3f;
        private float axeDamageCoefficient = 2.45f;

        /// <summary>
        /// Rolled once per entry and shared by the animation, the damage type and the projectile.
        /// </summary>
        private bool crit;

        private float duration;

        /// <summary>
        /// Kept on the character's AxeBehaviour, so each character alternates its own hand.
        /// </summary>
        private bool firedL
        {
            get { return behaviour.firedL; }
            set { behaviour.firedL = value; }
        }

        /// <summary>
        /// Ensures Fire runs only once per state, even though FixedUpdate keeps running until
        /// duration.
        /// </summary>
        private bool hasFired;

        private float minFireDelay;

        private GameObject projectilePrefab;

        private float currentDamageCoefficient;
        private DamageType damageType;

        public override void OnEnter()
        {
            base.OnEnter();

            //Setup
            duration = baseDuration / attackSpeedStat;
            minFireDelay = baseMinFireDelay / attackSpeedStat;
            // The hand flips before PlayAnim reads it: if firedL was false it becomes true, and a
            // plain throw plays "right".
            firedL = !firedL;
            // The crit is rolled before PlayAnim so the animation matches the damage.
            crit = RollCrit();

            //Make the character do the animation
            PlayAnim();

            //Set which axe is used for math
            currentDamageCoefficient = hasAxeBuff ? axeDamageCoefficient : damageCoefficient;

            damageType = DamageType.Generic;

            //If it crits (or is an axe shot) bypass one shot protection
            if (crit || hasAxeBuff)
            {
                damageType = DamageType.BypassOneShotProtection;
            }

            //Pick a projectile based on skin and buff
            projectilePrefab = PickAxeProjectile();

            //Play the sound
            AkSoundEngine.PostEvent(Sounds.Play_Syribex_Auto_Cast, gameObject);
        }

        /// <summary>
        /// Buffed throws take the hand from behaviour.right and plain throws take it from firedL.
        /// Crits play on the "FullBody, Override" layer and other throws on "Gesture, Override",
        /// all timed to duration. For example, a buffed crit with right set plays "rightcrit" on
        /// the full-body layer.
        /// </summary>
        private void PlayAnim()
        {
            string muzzleName = "M1";
            string animName = "";

            //If you have the buff do a different animation
            if (hasAxeBuff)
            {
                if (behaviour.right)
                {
                    animName = "right";

                    if (crit)
                    {
                        animName = "rightcrit";
                        PlayAnimation("FullBody, Override", animName, muzzleName, duration);
                        return;
                    }
                }
                else
                {
                    animName = "left";

                    if (crit)
                    {
                        animName = "leftcrit";
                        PlayAnimation("FullBody, Override", animName, muzzleName, duration);
                        return;
                    }
                }
                PlayAnimation("Gesture, Override", animName, muzzleName, duration);
            }
            else
            {
                if (crit)
                {
                    if (firedL)
                    {
                        animName = "rightcrit";
                    }
                    else
                    {
                        animName = "leftcrit";
                    }
                    PlayAnimation("FullBody, Override", animName, muzzleName, duration);
                }
                else
                {
                    if (firedL)
                    {
                        animName = "right";
                    }
                    else
                    {
                        animName = "left";
                    }
                    PlayAnimation("Gesture, Override", animName, muzzleName, duration);
                }
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            //After the delay length, fire
            if (fixedAge >= minFireDelay && !hasFired)
            {
                hasFired = true;
                Fire();
            }

            //End the state once the animation is done
            if (fixedAge >= duration && isAuthority)
            {
                outer.SetNextState(new PrimaryEnd());
            }
        }

        //Check the skin and buff the give the correct axe took
        private GameObject PickAxeProjectile()
        {
            switch (characterBody.skinIndex)
            {
                case 0u:
                    return hasAxeBuff ? Prefabs.doubleAxeBaseProjectile : Prefabs.axeBaseProjectile;
                case 1u:
                    return hasAxeBuff ? Prefabs.doubleAxeSkin01Projectile : Prefabs.axeSkin01Projectile;
                case 2u:
                    return hasAxeBuff ? Prefabs.doubleAxeSkin02Projectile : Prefabs.axeSkin02Projectile;
                case 3u:
                    return hasAxeBuff ? Prefabs.doubleAxeSkin03Projectile : Prefabs.axeSkin03Projectile;
                case 4u:
                    return hasAxeBuff ? Prefabs.doubleAxeSkin04Projectile : Prefabs.axeSkin04Projectile;
                case 5u:
                    return hasAxeBuff ? Prefabs.doubleAxeSkin05Projectile : Prefabs.axeSkin05Projectile;
                case 6u:
                    return hasAxeBuff ? Prefabs.doubleAxeSkin06Projectile : Prefabs.axeSkin06Projectile;
                case 7u:
                    return hasAxeBuff ? Prefabs.doubleAxeSkin07Projectile : Prefabs.axeSkin07Projectile;
                case 8u:
                    return hasAxeBuff ? Prefabs.doubleAxeSkin08Projectile : Prefabs.axeSkin08Projectile;
                case 9u:
                    return hasAxeBuff ? Prefabs.doubleAxeSkin09Projectile : Prefabs.axeSkin09Projectile;
                case 10u:
                    return hasAxeBuff ? Prefabs.doubleAxeSkin10Projectile : Prefabs.axeSkin10Projectile;
                case 11u:
                    return hasAxeBuff ? Prefabs.doubleAxeSkin11Projectile : Prefabs.axeSkin11Projectile;
                default:
                    return null;
            }
        }

        private void Fire()
        {
            //Change the spinning side
            if (behaviour && hasAxeBuff)
            {
                if (behaviour.right)
                {
                    behaviour.right = false;
                }
                else
                {
                    behaviour.left = false;
                }
            }

            //Remove buff if you have it
            if (hasAxeBuff && NetworkServer.active)
            {
                characterBody.RemoveBuff(Prefabs.axeBuff);
            }

            //Create the projectile
            if (behaviour)
            {
                // Only the authoritative instance spawns the projectile, through
                // ProjectileManager.
                if (isAuthority)
                {
                    FireProjectileInfo value = new FireProjectileInfo
                    {
                        crit = crit,
                        damage = characterBody.damage * currentDamageCoefficient,
                        damageColorIndex = DamageColorIndex.Default,
                        force = 100f,
                        owner = base.gameObject,
                        position = GetAimRay().origin,
                        procChainMask = default(ProcChainMask),
                        projectilePrefab = projectilePrefab,
                        rotation = Quaternion.LookRotation(GetAimRay().direction),
                        useFuseOverride = false,
                        useSpeedOverride = false,
                        damageTypeOverride = damageType,
                        target = null
                    };
                    ProjectileManager.instance.FireProjectile(value);
                }
            }
        }

        public override void OnExit()
        {
            base.OnExit();
        }

        /// <summary>
        /// PrioritySkill means only states of at least that priority can interrupt the throw.
        /// </summary>
        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.PrioritySkill;
        }
    }
}
