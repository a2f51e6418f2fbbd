/*
 * Builds all the buffs, effects, projectiles and orb effects the character uses, and stores them
 * in static fields that skill states such as Primary read by skin index. CreatePrefabs runs in
 * dependency order: the modded damage type and buffs come first, then impact effects, then each
 * base projectile. Each base is fully configured before its skinned variants are built from it.
 * Double axes are built from the single-axe base, while the ultimate and utility axes start from
 * cloned game prefabs. Skin 11 gets its own impact effects and sounds after its variants are
 * built. Every field stays null until CreatePrefabs has run.
 */
using BepInEx;
using RoR2;
using RoR2.Projectile;
using UnityEngine;
using UnityEngine.AddressableAssets;
using R2API;
using RoR2.Orbs;
using UnityEngine.Events;

namespace Syribex
{
    internal class Prefabs
    {
        /// <summary>
        /// Single thrown axe that the primary uses without the spinning-axe buff on skin 0; the
        /// double axes are built from it.
        /// </summary>
        internal static GameObject axeBaseProjectile;

        /// <summary>
        /// Per-skin single axes, returned by Primary.PickAxeProjectile for skin indexes 1 to 11.
        /// </summary>
        internal static GameObject axeSkin01Projectile;
        internal static GameObject axeSkin02Projectile;
        internal static GameObject axeSkin03Projectile;
        internal static GameObject axeSkin04Projectile;
        internal static GameObject axeSkin05Projectile;
        internal static GameObject axeSkin06Projectile;
        internal static GameObject axeSkin07Projectile;
        internal static GameObject axeSkin08Projectile;
        internal static GameObject axeSkin09Projectile;
        internal static GameObject axeSkin10Projectile;
        internal static GameObject axeSkin11Projectile;

        /// <summary>
        /// Empowered axe that the primary fires on skin 0 while the spinning-axe buff is present;
        /// it hits with the medium impact effect.
        /// </summary>
        internal static GameObject doubleAxeBaseProjectile;

        /// <summary>
        /// Per-skin empowered axes, numbered to match characterBody.skinIndex.
        /// </summary>
        internal static GameObject doubleAxeSkin01Projectile;
        internal static GameObject doubleAxeSkin02Projectile;
        internal static GameObject doubleAxeSkin03Projectile;
        internal static GameObject doubleAxeSkin04Projectile;
        internal static GameObject doubleAxeSkin05Projectile;
        internal static GameObject doubleAxeSkin06Projectile;
        internal static GameObject doubleAxeSkin07Projectile;
        internal static GameObject doubleAxeSkin08Projectile;
        internal static GameObject doubleAxeSkin09Projectile;
        internal static GameObject doubleAxeSkin10Projectile;
        internal static GameObject doubleAxeSkin11Projectile;

        /// <summary>
        /// Returning axe cloned from the game's Sawmerang prefab; the template for its skin
        /// variants.
        /// </summary>
        internal static GameObject ultAxeBaseProjectile;

        internal static GameObject ultAxeSkin01Projectile;
        internal static GameObject ultAxeSkin02Projectile;
        internal static GameObject ultAxeSkin03Projectile;
        internal static GameObject ultAxeSkin04Projectile;
        internal static GameObject ultAxeSkin05Projectile;
        internal static GameObject ultAxeSkin06Projectile;
        internal static GameObject ultAxeSkin07Projectile;
        internal static GameObject ultAxeSkin08Projectile;
        internal static GameObject ultAxeSkin09Projectile;
        internal static GameObject ultAxeSkin10Projectile;
        internal static GameObject ultAxeSkin11Projectile;

        /// <summary>
        /// Orb visuals built from the game's DevilOrbEffect, named after the empowered axes of the
        /// same skin.
        /// </summary>
        internal static GameObject doubleAxeBaseOrbEffect;

        internal static GameObject doubleAxeSkin01OrbEffect;
        internal static GameObject doubleAxeSkin02OrbEffect;
        internal static GameObject doubleAxeSkin03OrbEffect;
        internal static GameObject doubleAxeSkin04OrbEffect;
        internal static GameObject doubleAxeSkin05OrbEffect;
        internal static GameObject doubleAxeSkin06OrbEffect;
        internal static GameObject doubleAxeSkin07OrbEffect;
        internal static GameObject doubleAxeSkin08OrbEffect;
        internal static GameObject doubleAxeSkin09OrbEffect;
        internal static GameObject doubleAxeSkin10OrbEffect;
        internal static GameObject doubleAxeSkin11OrbEffect;

        /// <summary>
        /// Axe projectile derived from the game's FMJRamping prefab; it carries the knockback
        /// modded damage type.
        /// </summary>
        internal static GameObject utilityAxeBaseProjectile;

        internal static GameObject utilityAxeSkin01Projectile;
        internal static GameObject utilityAxeSkin02Projectile;
        internal static GameObject utilityAxeSkin03Projectile;
        internal static GameObject utilityAxeSkin04Projectile;
        internal static GameObject utilityAxeSkin05Projectile;
        internal static GameObject utilityAxeSkin06Projectile;
        internal static GameObject utilityAxeSkin07Projectile;
        internal static GameObject utilityAxeSkin08Projectile;
        internal static GameObject utilityAxeSkin09Projectile;
        internal static GameObject utilityAxeSkin10Projectile;
        internal static GameObject utilityAxeSkin11Projectile;

        /// <summary>
        /// Hit effects cloned from the game's omni-impact VFX, each registered with its own hit
        /// sound; the Skin variants differ only in that sound.
        /// </summary>
        internal static GameObject smallImpactEffect;

        internal static GameObject mediumImpactEffect;
        internal static GameObject mediumImpactEffectSkin;

        internal static GameObject largeImpactEffect;
        internal static GameObject largeImpactEffectSkin;

        internal static GameObject heavyImpactEffect;
        internal static GameObject heavyImpactEffectSkin;

        /// <summary>
        /// Catch effects loaded from the mod's own asset bundle.
        /// </summary>
        internal static GameObject catchEffect;
        internal static GameObject catchEffectSkin;

        /// <summary>
        /// Visual for the attack-speed buff, loaded from the mod's asset bundle.
        /// </summary>
        internal static GameObject sprintEffect;

        /// <summary>
        /// Stackable buff whose presence switches Primary to the empowered axe; each empowered
        /// throw removes it on the server.
        /// </summary>
        internal static BuffDef axeBuff;

        /// <summary>
        /// Attack-speed buff, marked as non-stacking.
        /// </summary>
        internal static BuffDef speedBuff;

        /// <summary>
        /// Damage type reserved through R2API and attached to the utility axe projectile.
        /// </summary>
        internal static DamageAPI.ModdedDamageType knockback;

        internal static void CreatePrefabs()
        {
            // Reserved before anything uses it, because the utility projectile further down adds
            // it to its holder component.
            knockback = DamageAPI.ReserveDamageType();

            //Add the spinning axe buff for R2API
            axeBuff = ScriptableObject.CreateInstance<BuffDef>();
            axeBuff.name = "Spinning Axe";
            axeBuff.iconSprite = Assets.MainAssetBundle.LoadAsset<Sprite>("axeBuff");
            axeBuff.buffColor = Color.white;
            // Stacking allows several spinning axes to be held at once, and hasAxeBuff stays true
            // while any stack remains.
            axeBuff.canStack = true;
            axeBuff.isDebuff = false;
            axeBuff.eliteDef = null;
            axeBuff.isHidden = false;
            // ContentAddition registers the BuffDef with the game's content through R2API, so
            // CharacterBody.HasBuff and RemoveBuff can act on it.
            ContentAddition.AddBuffDef(axeBuff);

            //Add the attack speed buff for R2API
            speedBuff = ScriptableObject.CreateInstance<BuffDef>();
            speedBuff.name = "Blood Rush";
            speedBuff.iconSprite = Assets.MainAssetBundle.LoadAsset<Sprite>("utility");
            speedBuff.buffColor = Color.white;
            // Unlike the axe buff, this one is set not to stack.
            speedBuff.canStack = false;
            speedBuff.isDebuff = false;
            speedBuff.eliteDef = null;
            speedBuff.isHidden = false;
            ContentAddition.AddBuffDef(speedBuff);

            ///////////////////////////// EFFECTS /////////////////////////////

            //Create the axe catch effect
            catchEffect = PrefabAPI.InstantiateClone(Assets.MainAssetBundle.LoadAsset<GameObject>("catchEffect"), "SyribexCatchEffect", false);
            catchEffect.RegisterEffect();

            //Create the skin axe catch effect
            catchEffectSkin = PrefabAPI.InstantiateClone(Assets.MainAssetBundle.LoadAsset<GameObject>("catchEffectSkin"), "SyribexCatchEffect", false);
            catchEffectSkin.RegisterEffect();

            //Create small axe impact effect
            smallImpactEffect = PrefabAPI.InstantiateClone(Addressables.LoadAssetAsync<GameObject>("RoR2/Base/Common/VFX/OmniImpactVFX.prefab").WaitForCompletion(), "SyribexSmallImpactEffect", false);
            // This effect becomes the base axe's impact effect below, so the auto-hit sound plays
            // on single-axe hits.
            smallImpactEffect.RegisterEffect(sound: "Play_Syribex_Auto_Hit");

            //Create medium axe impact effect
            mediumImpactEffect = PrefabAPI.InstantiateClone(Addressables.LoadAssetAsync<GameObject>("RoR2/Base/Common/VFX/OmniImpactVFXMedium.prefab").WaitForCompletion(), "SyribexMediumImpactEffect", false);
            mediumImpactEffect.RegisterEffect(sound: "Play_Syribex_Q_Hit");

            //Create skin medium axe impact effect
            mediumImpactEffectSkin = PrefabAPI.InstantiateClone(Addressables.LoadAssetAsync<GameObject>("RoR2/Base/Common/VFX/OmniImpactVFXMedium.prefab").WaitForCompletion(), "SyribexMediumImpactEffect", false);
            mediumImpactEffectSkin.RegisterEffect(sound: "Play_Syribex_Skin_Q_Hit");

            //Create large axe impact effect
            largeImpactEffect = PrefabAPI.InstantiateClone(Addressables.LoadAssetAsync<GameObject>("RoR2/Base/Common/VFX/OmniImpactVFXLarge.prefab").WaitForCompletion(), "SyribexLargeImpactEffect", false);
            largeImpactEffect.RegisterEffect(sound: "Play_Syribex_R_Hit");

            //Create skin large axe impact effect
            largeImpactEffectSkin = PrefabAPI.InstantiateClone(Addressables.LoadAssetAsync<GameObject>("RoR2/Base/Common/VFX/OmniImpactVFXLarge.prefab").WaitForCompletion(), "SyribexLargeImpactEffect", false);
            largeImpactEffectSkin.RegisterEffect(sound: "Play_Syribex_Skin_R_Hit");

            //Create heavy axe impact effect
            heavyImpactEffect = PrefabAPI.InstantiateClone(Addressables.LoadAssetAsync<GameObject>("RoR2/Base/Common/VFX/OmniImpactVFXSlash.prefab").WaitForCompletion(), "SyribexHeavyImpactEffect", false);
            heavyImpactEffect.RegisterEffect(sound: "Play_Syribex_E_Hit");

            //Create skin heavy axe impact effect
            heavyImpactEffectSkin = PrefabAPI.InstantiateClone(Addressables.LoadAssetAsync<GameObject>("RoR2/Base/Common/VFX/OmniImpactVFXSlash.prefab").WaitForCompletion(), "SyribexHeavyImpactEffect", false);
            heavyImpactEffectSkin.RegisterEffect(sound: "Play_Syribex_Skin_E_Hit");

            //Create the attack speed buff effect
            sprintEffect = PrefabAPI.InstantiateClone(Assets.MainAssetBundle.LoadAsset<GameObject>("sprintBuff"), "SyribexSprintEffect", false);
            sprintEffect.RegisterEffect(5f);

            ///////////////////////////// PROJECTILES /////////////////////////////

            //Create the base projectile for the Q and M1 axes
            axeBaseProjectile = PrefabAPI.InstantiateClone(Addressables.LoadAssetAsync<GameObject>("RoR2/Base/Bandit2/Bandit2ShivProjectile.prefab").WaitForCompletion(), "SyribexBaseProjectileSingle", true);
            ProjectileSingleTargetImpact projectileImpact = axeBaseProjectile.GetComponent<ProjectileSingleTargetImpact>();
            projectileImpact.impactEffect = smallImpactEffect;
            // The inherited hit-sound strings are overwritten, so audible hits come from the
            // impact effect's registered sound.
            projectileImpact.enemyHitSoundString = "";
            projectileImpact.hitSoundString = "";

            ///////////////////////////// FIRST PERSON /////////////////////////////

            //Create an axe projectile index holder so we know when a skill is first person
            axeBaseProjectile.AddComponent<AxeProjectileIndexHolderComponent>();

            //Deactivate the default axe
            axeBaseProjectile.transform.GetChild(0).gameObject.SetActive(false);

            ///////////////////////////// FUNCTIONAL /////////////////////////////

            //Change the ghost
            axeBaseProjectile.GetComponent<ProjectileController>().ghostPrefab = Utils.NewProjectileGhost("baseProjectileSingle");

            //Stops sticking to walls
            ProjectileStickOnImpact projectileStick = axeBaseProjectile.GetComponent<ProjectileStickOnImpact>();
            // Clearing the stick particle system and the stick event's listeners removes the stick
            // feedback inherited from the shiv.
            projectileStick.stickParticleSystem = null;
            projectileStick.stickEvent.RemoveAllListeners();
            // Sets the hit sphere radius to 0.7 units.
            axeBaseProjectile.GetComponent<SphereCollider>().radius = 0.7f;

            //Add the projectile to R2API
            ContentAddition.AddProjectile(axeBaseProjectile);

            ///////////////////////////// SKINNED VERSIONS /////////////////////////////

            //Create skinned versions of the base projectile
            axeSkin01Projectile = Utils.SetupNewProjectile(axeBaseProjectile, "skin01ProjectileSingle", -1);
            axeSkin02Projectile = Utils.SetupNewProjectile(axeBaseProjectile, "skin02ProjectileSingle", -1);
            axeSkin03Projectile = Utils.SetupNewProjectile(axeBaseProjectile, "skin03ProjectileSingle", -1);
            axeSkin04Projectile = Utils.SetupNewProjectile(axeBaseProjectile, "skin04ProjectileSingle", -1);
            axeSkin05Projectile = Utils.SetupNewProjectile(axeBaseProjectile, "skin05ProjectileSingle", -1);
            axeSkin06Projectile = Utils.SetupNewProjectile(axeBaseProjectile, "skin06ProjectileSingle", -1);
            axeSkin07Projectile = Utils.SetupNewProjectile(axeBaseProjectile, "skin07ProjectileSingle", -1);
            axeSkin08Projectile = Utils.SetupNewProjectile(axeBaseProjectile, "skin08ProjectileSingle", -1);
            axeSkin09Projectile = Utils.SetupNewProjectile(axeBaseProjectile, "skin09ProjectileSingle", -1);
            axeSkin10Projectile = Utils.SetupNewProjectile(axeBaseProjectile, "skin10ProjectileSingle", -1);
            axeSkin11Projectile = Utils.SetupNewProjectile(axeBaseProjectile, "skin11ProjectileSingle", -1);

            ///////////////////////////// EXTRA AXE PROJECTILES /////////////////////////////

            //Create another version of the axe projectile for when you have an empowered axe
            doubleAxeBaseProjectile = Utils.SetupNewProjectile(axeBaseProjectile, "baseProjectile", 0, true);
            doubleAxeBaseProjectile.GetComponent<ProjectileSingleTargetImpact>().impactEffect = mediumImpactEffect;

            //Same as double axe above
            doubleAxeSkin01Projectile = Utils.SetupNewProjectile(doubleAxeBaseProjectile, "skin01Projectile", 1, true);
            doubleAxeSkin02Projectile = Utils.SetupNewProjectile(doubleAxeBaseProjectile, "skin02Projectile", 2, true);
            doubleAxeSkin03Projectile = Utils.SetupNewProjectile(doubleAxeBaseProjectile, "skin03Projectile", 3, true);
            doubleAxeSkin04Projectile = Utils.SetupNewProjectile(doubleAxeBaseProjectile, "skin04Projectile", 4, true);
            doubleAxeSkin05Projectile = Utils.SetupNewProjectile(doubleAxeBaseProjectile, "skin05Projectile", 5, true);
            doubleAxeSkin06Projectile = Utils.SetupNewProjectile(doubleAxeBaseProjectile, "skin06Projectile", 6, true);
            doubleAxeSkin07Projectile = Utils.SetupNewProjectile(doubleAxeBaseProjectile, "skin07Projectile", 7, true);
            doubleAxeSkin08Projectile = Utils.SetupNewProjectile(doubleAxeBaseProjectile, "skin08Projectile", 8, true);
            doubleAxeSkin09Projectile = Utils.SetupNewProjectile(doubleAxeBaseProjectile, "skin09Projectile", 9, true);
            doubleAxeSkin10Projectile = Utils.SetupNewProjectile(doubleAxeBaseProjectile, "skin10Projectile", 10, true);
            doubleAxeSkin11Projectile = Utils.SetupNewProjectile(doubleAxeBaseProjectile, "skin11Projectile", 11, true);
            // Skin 11, the index that SyribexSkillState.hasSkin checks, gets the skin medium
            // impact effect and its own hit sound.
            doubleAxeSkin11Projectile.GetComponent<ProjectileSingleTargetImpact>().impactEffect = mediumImpactEffectSkin;

            ///////////////////////////// ULTIMATE AXE /////////////////////////////

            //Create the base projectile for the R axe
            ultAxeBaseProjectile = PrefabAPI.InstantiateClone(Addressables.LoadAssetAsync<GameObject>("RoR2/Base/Saw/Sawmerang.prefab").WaitForCompletion(), "SyribexBaseRProjectile", true);
            // The root goes back to unit scale, and only the first child is stretched to 4 by 4 by
            // 5.
            ultAxeBaseProjectile.transform.localScale = Vector3.one;
            ultAxeBaseProjectile.transform.GetChild(0).localScale = new Vector3(4f, 4f, 5f);

            //Change the ghost
            ProjectileController projectileController = ultAxeBaseProjectile.GetComponent<ProjectileController>();
            projectileController.ghostPrefab = Utils.NewProjectileGhost("baseRProjectile");
            // The flight sound loop is cleared here; skin 11 clears it again after it is built.
            projectileController.flightSoundLoop = null;
            // With the damage-over-time zone at a coefficient of 0, the overlap attack configured
            // below is the damage source.
            ultAxeBaseProjectile.GetComponent<ProjectileDotZone>().damageCoefficient = 0f;

            //Increase return speed
            BoomerangProjectile boomerang = ultAxeBaseProjectile.GetComponent<BoomerangProjectile>();
            // These values replace the Sawmerang's own travel speed and charge.
            boomerang.travelSpeed = 160f;
            boomerang.charge = 10f;

            //Add the return time component
            ultAxeBaseProjectile.AddComponent<SyribexBoomerang>();

            //Change the impact effect
            ProjectileOverlapAttack projectileAttack = ultAxeBaseProjectile.GetComponent<ProjectileOverlapAttack>();
            // A coefficient of 1 makes each overlap hit deal the fired damage as is; for example,
            // a throw fired at 100 damage hits for 100.
            projectileAttack.damageCoefficient = 1f;
            projectileAttack.impactEffect = largeImpactEffect;

            //Stop it from doing extra damage
            GameObject.DestroyImmediate(ultAxeBaseProjectile.GetComponent<BoxCollider>());

            //Add the projectile to R2API
            ContentAddition.AddProjectile(ultAxeBaseProjectile);

            ///////////////////////////// SKINNED VERSIONS /////////////////////////////

            //Create skinned versions of the base projectile
            ultAxeSkin01Projectile = Utils.SetupNewProjectile(ultAxeBaseProjectile, "skin01RProjectile", -2);
            ultAxeSkin02Projectile = Utils.SetupNewProjectile(ultAxeBaseProjectile, "skin02RProjectile", -2);
            ultAxeSkin03Projectile = Utils.SetupNewProjectile(ultAxeBaseProjectile, "skin03RProjectile", -2);
            ultAxeSkin04Projectile = Utils.SetupNewProjectile(ultAxeBaseProjectile, "skin04RProjectile", -2);
            ultAxeSkin05Projectile = Utils.SetupNewProjectile(ultAxeBaseProjectile, "skin05RProjectile", -2);
            ultAxeSkin06Projectile = Utils.SetupNewProjectile(ultAxeBaseProjectile, "skin06RProjectile", -2);
            ultAxeSkin07Projectile = Utils.SetupNewProjectile(ultAxeBaseProjectile, "skin07RProjectile", -2);
            ultAxeSkin08Projectile = Utils.SetupNewProjectile(ultAxeBaseProjectile, "skin08RProjectile", -2);
            ultAxeSkin09Projectile = Utils.SetupNewProjectile(ultAxeBaseProjectile, "skin09RProjectile", -2);
            ultAxeSkin10Projectile = Utils.SetupNewProjectile(ultAxeBaseProjectile, "skin10RProjectile", -2);
            ultAxeSkin11Projectile = Utils.SetupNewProjectile(ultAxeBaseProjectile, "skin11RProjectile", -2);
            // Skin 11 alone gets the skin large impact effect, a cleared flight loop and a
            // skin-specific return sound.
            ultAxeSkin11Projectile.GetComponent<ProjectileOverlapAttack>().impactEffect = largeImpactEffectSkin;
            ultAxeSkin11Projectile.GetComponent<ProjectileController>().flightSoundLoop = null;
            ultAxeSkin11Projectile.GetComponent<SyribexBoomerang>().returnID = Sounds.Play_Syribex_Skin_R_Return;

            ///////////////////////////// ORB EFFECTS /////////////////////////////

            //Create orb effects for the extra axes
            OrbEffect DevilOrbEffect = Addressables.LoadAssetAsync<GameObject>("RoR2/Base/NovaOnHeal/DevilOrbEffect.prefab").WaitForCompletion().GetComponent<OrbEffect>();
            // Orb names reuse the double-axe asset names, which pairs each orb with the empowered
            // axe of the same skin.
            doubleAxeBaseOrbEffect = Utils.SetupNewOrbEffect("baseProjectile", DevilOrbEffect);
            doubleAxeSkin01OrbEffect = Utils.SetupNewOrbEffect("skin01Projectile", DevilOrbEffect);
            doubleAxeSkin02OrbEffect = Utils.SetupNewOrbEffect("skin02Projectile", DevilOrbEffect);
            doubleAxeSkin03OrbEffect = Utils.SetupNewOrbEffect("skin03Projectile", DevilOrbEffect);
            doubleAxeSkin04OrbEffect = Utils.SetupNewOrbEffect("skin04Projectile", DevilOrbEffect);
            doubleAxeSkin05OrbEffect = Utils.SetupNewOrbEffect("skin05Projectile", DevilOrbEffect);
            doubleAxeSkin06OrbEffect = Utils.SetupNewOrbEffect("skin06Projectile", DevilOrbEffect);
            doubleAxeSkin07OrbEffect = Utils.SetupNewOrbEffect("skin07Projectile", DevilOrbEffect);
            doubleAxeSkin08OrbEffect = Utils.SetupNewOrbEffect("skin08Projectile", DevilOrbEffect);
            doubleAxeSkin09OrbEffect = Utils.SetupNewOrbEffect("skin09Projectile", DevilOrbEffect);
            doubleAxeSkin10OrbEffect = Utils.SetupNewOrbEffect("skin10Projectile", DevilOrbEffect);
            doubleAxeSkin11OrbEffect = Utils.SetupNewOrbEffect("skin11Projectile", DevilOrbEffect);

            ///////////////////////////// UTILITY AXE /////////////////////////////

            //Create the utility axe projectile
            utilityAxeBaseProjectile = Utils.SetupNewUtilityProjectile(Addressables.LoadAssetAsync<GameObject>("RoR2/Base/Commando/FMJRamping.prefab").WaitForCompletion(), "baseRProjectile");
            // The holder component tags this projectile's damage with the knockback type reserved
            // at the top.
            utilityAxeBaseProjectile.AddComponent<DamageAPI.ModdedDamageTypeHolderComponent>().Add(knockback);

            //Change the impact effect
            utilityAxeBaseProjectile.GetComponent<ProjectileOverlapAttack>().impactEffect = heavyImpactEffect;

            //Make the area of effect wider, not longer
            Transform effect = utilityAxeBaseProjectile.transform.GetChild(0);
            // Only the x scale changes; for example, a child at (2, 2, 5) becomes (8, 2, 5).
            effect.localScale = new Vector3(8f, effect.localScale.y, effect.localScale.z);

            //Make the lifetime shorter to give the proper cooldown look
            utilityAxeBaseProjectile.GetComponent<ProjectileSimple>().lifetime = 1.2f;

            //Create the skinned versions
            utilityAxeSkin01Projectile = Utils.SetupNewUtilityProjectile(utilityAxeBaseProjectile, "skin01RProjectile");
            utilityAxeSkin02Projectile = Utils.SetupNewUtilityProjectile(utilityAxeBaseProjectile, "skin02RProjectile");
            utilityAxeSkin03Projectile = Utils.SetupNewUtilityProjectile(utilityAxeBaseProjectile, "skin03RProjectile");
            utilityAxeSkin04Projectile = Utils.SetupNewUtilityProjectile(utilityAxeBaseProjectile, "skin04RProjectile");
            utilityAxeSkin05Projectile = Utils.SetupNewUtilityProjectile(utilityAxeBaseProjectile, "skin05RProjectile");
            utilityAxeSkin06Projectile = Utils.SetupNewUtilityProjectile(utilityAxeBaseProjectile, "skin06RProjectile");
            utilityAxeSkin07Projectile = Utils.SetupNewUtilityProjectile(utilityAxeBaseProjectile, "skin07RProjectile");
            utilityAxeSkin08Projectile = Utils.SetupNewUtilityProjectile(utilityAxeBaseProjectile, "skin08RProjectile");
            utilityAxeSkin09Projectile = Utils.SetupNewUtilityProjectile(utilityAxeBaseProjectile, "skin09RProjectile");
            utilityAxeSkin10Projectile = Utils.SetupNewUtilityProjectile(utilityAxeBaseProjectile, "skin10RProjectile");
            utilityAxeSkin11Projectile = Utils.SetupNewUtilityProjectile(utilityAxeBaseProjectile, "skin11RProjectile");
            // Skin 11 gets the skin heavy impact effect with its own hit sound.
            utilityAxeSkin11Projectile.GetComponent<ProjectileOverlapAttack>().impactEffect = heavyImpactEffectSkin;
        }
    }
}
