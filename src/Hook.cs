/*
 * Registers two game hooks for the character's mechanics. Before passing damage on to the original
 * method, the damage hook pushes the victim back for the custom knockback damage type. For hits
 * from the Syribex body, it either advances the axe timer or, for tagged axes, launches an AxeOrb
 * from the victim to the attacker on the server. The stat hook adds attack and move speed while
 * the speed buff is held.
 */
using R2API;
using RoR2;
using RoR2.Orbs;
using System;
using UnityEngine;
using UnityEngine.Networking;

namespace Syribex
{
    class Hook
    {
        internal static void Hooks()
        {
            R2API.RecalculateStatsAPI.GetStatCoefficients += RecalculateStatsAPI_GetStatCoefficients;
            On.RoR2.HealthComponent.TakeDamage += HealthComponent_TakeDamage;
        }

        private static void HealthComponent_TakeDamage(On.RoR2.HealthComponent.orig_TakeDamage orig, HealthComponent self, DamageInfo damageInfo)
        {
            // An inflictor is required because the push runs from the inflictor's position toward
            // the hit position.
            if (damageInfo.inflictor && DamageAPI.HasModdedDamageType(damageInfo, Prefabs.knockback))
            {
                var rb = self.gameObject.GetComponent<Rigidbody>();
                var motor = self.gameObject.GetComponent<RigidbodyMotor>();
                if (NetworkServer.active)
                {
                    // Mass stays 0 when the victim has neither a Rigidbody nor a RigidbodyMotor,
                    // which makes the force zero.
                    float mass = 0;
                    if (rb)
                    {
                        mass = rb.mass;
                    }
                    else if (motor)
                    {
                        mass = motor.mass;
                    }

                    // The force scales with mass, so light and heavy bodies move alike. For
                    // example, a body of mass 100 gets a force of magnitude 1500 along the
                    // direction.
                    self.TakeDamageForce((damageInfo.position - damageInfo.inflictor.transform.position).normalized * (15f * mass), true, false);
                }
            }

            // The attacker is recognised by a name containing "SyribexBody", which also matches
            // instantiated clones of that body.
            if (damageInfo.attacker && damageInfo.attacker.name.Contains("SyribexBody")
                && damageInfo.inflictor && self.body)
            {
                var attacker = damageInfo.attacker.GetComponent<CharacterBody>();
                if (attacker && attacker.mainHurtBox)
                {

                    var axeIndexComponent = damageInfo.inflictor.GetComponent<AxeProjectileIndexHolderComponent>();
                    if (axeIndexComponent)
                    {
                        // Index -1 marks hits that return no axe; they only advance the attacker's
                        // axe timer.
                        if (axeIndexComponent.axeIndex == -1)
                        {
                            var axeBehaviour = attacker.GetComponent<AxeBehaviour>();
                            if (axeBehaviour && attacker.HasBuff(Prefabs.speedBuff))
                            {
                                // Each such hit adds a full second. While two axes are held,
                                // FixedUpdate zeroes the timer again, so the bonus only counts
                                // while fewer are held.
                                if (axeBehaviour) axeBehaviour.stopwatch++;
                            }
                        }
                        else
                        {
                            // Orbs are created only on the server; the orb's effect spawn is sent
                            // over the network.
                            if (NetworkServer.active)
                            {
                                var orb = new AxeOrb
                                {
                                    origin = self.body.corePosition,
                                    target = attacker.mainHurtBox
                                };

                                // The index selects one of twelve orb effects. An index outside 0
                                // to 11 leaves orbPrefab unset.
                                switch (axeIndexComponent.axeIndex)
                                {
                                    case 0:
                                        orb.orbPrefab = Prefabs.doubleAxeBaseOrbEffect;
                                        break;
                                    case 1:
                                        orb.orbPrefab = Prefabs.doubleAxeSkin01OrbEffect;
                                        break;
                                    case 2:
                                        orb.orbPrefab = Prefabs.doubleAxeSkin02OrbEffect;
                                        break;
                                    case 3:
                                        orb.orbPrefab = Prefabs.doubleAxeSkin03OrbEffect;
                                        break;
                                    case 4:
                                        orb.orbPrefab = Prefabs.doubleAxeSkin04OrbEffect;
                                        break;
                                    case 5:
                                        orb.orbPrefab = Prefabs.doubleAxeSkin05OrbEffect;
                                        break;
                                    case 6:
                                        orb.orbPrefab = Prefabs.doubleAxeSkin06OrbEffect;
                                        break;
                                    case 7:
                                        orb.orbPrefab = Prefabs.doubleAxeSkin07OrbEffect;
                                        break;
                                    case 8:
                                        orb.orbPrefab = Prefabs.doubleAxeSkin08OrbEffect;
                                        break;
                                    case 9:
                                        orb.orbPrefab = Prefabs.doubleAxeSkin09OrbEffect;
                                        break;
                                    case 10:
                                        orb.orbPrefab = Prefabs.doubleAxeSkin10OrbEffect;
                                        break;
                                    case 11:
                                        orb.orbPrefab = Prefabs.doubleAxeSkin11OrbEffect;

                                        break;
                                }
                                OrbManager.instance.AddOrb(orb);
                            }
                        }
                    }
                }
            }
            // The original damage runs last, after knockback and axe handling, and it runs for
            // every hit, matched or not.
            orig.Invoke(self, damageInfo);
        }

        internal static void RecalculateStatsAPI_GetStatCoefficients(CharacterBody sender, RecalculateStatsAPI.StatHookEventArgs args)
        {
            if (sender.HasBuff(Prefabs.speedBuff))
            {
                // These add to the multipliers. With no other bonuses, attack speed becomes 1.25x
                // and move speed 1.65x.
                args.attackSpeedMultAdd += 0.25f;
                args.moveSpeedMultAdd += 0.65f;
            }
        }
    }
}
