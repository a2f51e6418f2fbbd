// Stand-in for the game's own types that src/ uses (bodies, health, buffs, skills, skins, effects),
// plain but for the results that the game computes from what the plug-in gives it.
using System;
using System.Collections.Generic;
using System.Linq;
using EntityStates;
using RoR2.Skills;
using UnityEngine;

namespace RoR2
{
    public enum HullClassification { Human, Golem, BeetleQueen }
    public enum DamageColorIndex { Default }
    public enum EffectIndex { Invalid = -1 }
    public struct ProcChainMask { }

    [Flags]
    public enum DamageType { Generic = 0, SlowOnHit = 1 << 3, BypassOneShotProtection = 1 << 17 }

    public struct LayerIndex
    {
        public int intVal;
        public static readonly LayerIndex projectile = new LayerIndex { intVal = 14 };
        public static readonly LayerIndex entityPrecise = new LayerIndex { intVal = 17 };
    }

    public static class Language
    {
        internal static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        public static string GetString(string token) => strings.TryGetValue(token, out var s) ? s : token;
    }

    public static class Util
    {
        static readonly System.Random random = new System.Random();
        public static bool CheckRoll(float percentChance) => random.NextDouble() * 100 < percentChance;
    }

    public static class LegacyResourcesAPI
    {
        public static T Load<T>(string path) where T : UnityEngine.Object => (T)GameContent.Load(path);
    }

    public class BuffDef : ScriptableObject
    {
        public Sprite iconSprite;
        public Color buffColor;
        public bool canStack, isDebuff, isHidden;
        public ScriptableObject eliteDef;
    }

    public class SurvivorDef : ScriptableObject
    {
        public string cachedName, descriptionToken, outroFlavorToken, mainEndingEscapeFailureFlavorToken;
        public ScriptableObject unlockableDef;
        public Color primaryColor;
        public GameObject bodyPrefab, displayPrefab;
        public float desiredSortPosition;
    }

    public class CharacterBody : MonoBehaviour
    {
        [Flags]
        public enum BodyFlags { None = 0, ImmuneToExecutes = 1 << 1 }

        public string baseNameToken, subtitleNameToken;
        public BodyFlags bodyFlags;
        public bool rootMotionInMainState, wasLucky, hideCrosshair, isChampion;
        public float mainRootSpeed, baseMaxHealth, levelMaxHealth, baseRegen, levelRegen, baseMaxShield, levelMaxShield;
        public float baseMoveSpeed, levelMoveSpeed, baseAcceleration, baseJumpPower, levelJumpPower, baseDamage, levelDamage;
        public float baseAttackSpeed, levelAttackSpeed, baseCrit, levelCrit, baseArmor, levelArmor, sprintingSpeedMultiplier;
        public int baseJumpCount;
        public Transform aimOriginTransform;
        public HullClassification hullClassification;
        public Texture portraitIcon;
        public Component currentVehicle;
        public uint skinIndex;
        public GameObject preferredPodPrefab;
        public Color bodyColor;
        public float level = 1f;
        public float damage, attackSpeed, crit, moveSpeed;
        readonly List<BuffDef> buffs = new List<BuffDef>();
        readonly List<(BuffDef buffDef, float end)> timedBuffs = new List<(BuffDef, float)>();

        public ModelLocator modelLocator => GetComponent<ModelLocator>();
        public HurtBox mainHurtBox => modelLocator.modelTransform.GetComponent<HurtBoxGroup>().mainHurtBox;
        public Vector3 corePosition => transform.position;
        public Vector3 aimOrigin => aimOriginTransform ? aimOriginTransform.position : transform.position;

        void Awake() => RecalculateStats();

        /// <summary>
        /// Only damage, crit, attack speed and move speed are derived here, each as base plus
        /// per-level growth, with attack and move speed scaled by the two multipliers that the
        /// RecalculateStatsAPI hook gives; the game's RecalculateStats also sets health, shield,
        /// regen, armor, jumps and the rest from items and buffs.
        /// </summary>
        public void RecalculateStats()
        {
            var args = R2API.RecalculateStatsAPI.Raise(this);
            var levels = level - 1f;
            damage = baseDamage + levelDamage * levels;
            crit = baseCrit + levelCrit * levels;
            attackSpeed = (baseAttackSpeed + levelAttackSpeed * levels) * (1f + args.attackSpeedMultAdd);
            moveSpeed = (baseMoveSpeed + levelMoveSpeed * levels) * (1f + args.moveSpeedMultAdd);
        }

        public int GetBuffCount(BuffDef buffDef) => buffs.Count(b => b == buffDef);
        public bool HasBuff(BuffDef buffDef) => GetBuffCount(buffDef) > 0;

        public void AddBuff(BuffDef buffDef)
        {
            if (!buffDef.canStack && HasBuff(buffDef)) return;
            buffs.Add(buffDef);
            RecalculateStats();
        }

        public void RemoveBuff(BuffDef buffDef)
        {
            buffs.Remove(buffDef);
            RecalculateStats();
        }

        // A buff that does not stack has its one timer renewed; each stack of one that does has its own.
        public void AddTimedBuff(BuffDef buffDef, float duration)
        {
            var i = timedBuffs.FindIndex(t => t.buffDef == buffDef);
            if (!buffDef.canStack && i >= 0)
            {
                timedBuffs[i] = (buffDef, Math.Max(timedBuffs[i].end, Time.fixedTime + duration));
                return;
            }
            AddBuff(buffDef);
            timedBuffs.Add((buffDef, Time.fixedTime + duration));
        }

        void FixedUpdate()
        {
            foreach (var timed in timedBuffs.Where(t => Time.fixedTime >= t.end).ToList())
            {
                timedBuffs.Remove(timed);
                RemoveBuff(timed.buffDef);
            }
        }
    }

    public class DamageInfo
    {
        public float damage;
        public bool crit;
        public GameObject attacker, inflictor;
        public Vector3 position, force;
        public DamageType damageType;
        public DamageColorIndex damageColorIndex;
        public ProcChainMask procChainMask;
    }

    public class HealthComponent : MonoBehaviour
    {
        public float health, shield, barrier, magnetiCharge, globalDeathEventChanceCoefficient;
        public CharacterBody body;
        public bool dontShowHealthbar;

        void Awake() => body = GetComponent<CharacterBody>();

        /// <summary>
        /// Health drops by the raw damage through the hook chain; the game's TakeDamage also weighs
        /// crits, armor, shield, barrier and death, none of which happen here.
        /// </summary>
        public void TakeDamage(DamageInfo damageInfo) =>
            On.RoR2.HealthComponent.Invoke((self, info) => self.health -= info.damage, this, damageInfo);

        /// <summary>
        /// Only a Rigidbody is pushed, by force over its mass, and both flags are ignored; the
        /// game's method also moves bodies that have a CharacterMotor.
        /// </summary>
        public void TakeDamageForce(Vector3 force, bool alwaysApply = false, bool disableAirControlUntilCollision = false)
        {
            var rigidbody = GetComponent<Rigidbody>();
            if (rigidbody) rigidbody.velocity += force / rigidbody.mass;
        }
    }

    public class HurtBox : MonoBehaviour
    {
        public enum DamageModifier { Normal, SniperTarget, Weak, Barrier }

        public HealthComponent healthComponent;
        public bool isBullseye;
        public DamageModifier damageModifier;
        public HurtBoxGroup hurtBoxGroup;
        public short indexInGroup;
        public Collider collider => GetComponent<Collider>();
    }

    public class HurtBoxGroup : MonoBehaviour
    {
        public HurtBox[] hurtBoxes;
        public HurtBox mainHurtBox;
        public int bullseyeCount;
    }

    public class ModelLocator : MonoBehaviour
    {
        public Transform modelTransform, modelBaseTransform;
        public bool dontReleaseModelOnDeath, autoUpdateModelTransform, dontDetatchFromParent, noCorpse, normalizeToFloor, preserveModel;
    }

    // Finds a child of the model by its name.
    public class ChildLocator : MonoBehaviour
    {
        /// <summary>
        /// Any descendant is matched by its object name, whereas the game's ChildLocator looks
        /// names up in its own serialized list of name and transform pairs.
        /// </summary>
        public Transform FindChild(string childName) =>
            GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == childName);
    }

    public class TemporaryOverlay : MonoBehaviour { }

    public class CharacterModel : MonoBehaviour
    {
        public struct RendererInfo
        {
            public Renderer renderer;
            public Material defaultMaterial;
            public UnityEngine.Rendering.ShadowCastingMode defaultShadowCastingMode;
            public bool ignoreOverlays;
        }

        public CharacterBody body;
        public RendererInfo[] baseRendererInfos;
        public bool autoPopulateLightInfos;
        public int invisibilityCount;
        public List<TemporaryOverlay> temporaryOverlays;
        SkinnedMeshRenderer mainSkinnedMeshRenderer;
    }

    public class SkinDef : ScriptableObject
    {
        public struct GameObjectActivation
        {
            public GameObject gameObject;
            public bool shouldActivate;
        }

        public struct MeshReplacement { }
        public struct MinionSkinReplacement { }
        public struct ProjectileGhostReplacement { }

        public SkinDef[] baseSkins;
        public Sprite icon;
        public string nameToken;
        public GameObject rootObject;
        public CharacterModel.RendererInfo[] rendererInfos;
        public GameObjectActivation[] gameObjectActivations;
        public MeshReplacement[] meshReplacements;
        public MinionSkinReplacement[] minionSkinReplacements;
        public ProjectileGhostReplacement[] projectileGhostReplacements;
        public ScriptableObject unlockableDef;

        // The activations point into the prefab's model; each is found on the given model by its path.
        public void Apply(GameObject modelObject)
        {
            foreach (var activation in gameObjectActivations)
            {
                var path = new List<string>();
                for (var t = activation.gameObject.transform; t != rootObject.transform; t = t.parent) path.Insert(0, t.name);
                modelObject.transform.Find(string.Join("/", path)).gameObject.SetActive(activation.shouldActivate);
            }
        }
    }

    public class ModelSkinController : MonoBehaviour
    {
        public SkinDef[] skins;
        public void ApplySkin(int skinIndex) => skins[skinIndex].Apply(gameObject);
    }

    public class CharacterDirection : MonoBehaviour
    {
        public Vector3 moveVector;
        public Transform targetTransform, overrideAnimatorForwardTransform;
        public MonoBehaviour rootMotionAccumulator;
        public Animator modelAnimator;
        public bool driveFromRootRotation;
        public float turnSpeed;
    }

    public class CharacterMotor : MonoBehaviour
    {
        public float walkSpeedPenaltyCoefficient, mass, airControl;
        public CharacterDirection characterDirection;
        public bool muteWalkMotion, disableAirControlUntilCollision, generateParametersOnAwake;
    }

    public class RigidbodyMotor : MonoBehaviour
    {
        public float mass;
    }

    public class InputBankTest : MonoBehaviour
    {
        public Vector3 moveVector;
        public Vector3 aimDirection = Vector3.forward;
        public Vector3 aimOrigin => GetComponent<CharacterBody>().aimOrigin;
        public Ray GetAimRay() => new Ray(aimOrigin, aimDirection);
    }

    public class CameraTargetParams : MonoBehaviour
    {
        public ScriptableObject cameraParams;
        public Transform cameraPivotTransform;
        public Vector2 recoil;
        public bool dontRaycastToPivot;
    }

    public class Interactor : MonoBehaviour
    {
        public float maxInteractionDistance;
    }

    public class InteractionDriver : MonoBehaviour
    {
        public bool highlightInteractor;
    }

    public class SfxLocator : MonoBehaviour
    {
        public string deathSound, barkSound, openSound, landingSound, fallDamageSound, aliveLoopStart, aliveLoopStop;
    }

    public class AimAnimator : MonoBehaviour
    {
        public InputBankTest inputBank;
        public CharacterDirection directionComponent;
        public float pitchRangeMax, pitchRangeMin, yawRangeMin, yawRangeMax, pitchGiveupRange, yawGiveupRange, giveupDuration;
    }

    public class FootstepHandler : MonoBehaviour
    {
        public string baseFootstepString, sprintFootstepOverrideString;
        public bool enableFootstepDust;
        public GameObject footstepDustPrefab;
    }

    public class CharacterDeathBehavior : MonoBehaviour
    {
        public EntityStateMachine deathStateMachine;
        public SerializableEntityStateType deathState;
    }

    public class NetworkStateMachine : MonoBehaviour
    {
        public EntityStateMachine[] stateMachines;
    }

    public class CharacterMaster : MonoBehaviour
    {
        public GameObject bodyPrefab;
    }

    public class HitBox : MonoBehaviour { }

    public class HitBoxGroup : MonoBehaviour
    {
        public HitBox[] hitBoxes;
        public string groupName;
    }

    public class ObjectScaleCurve : MonoBehaviour
    {
        public bool useOverallCurveOnly;
        public AnimationCurve overallCurve;
        public float timeMax;
    }

    public class ViewablesCatalog
    {
        public class Node
        {
            public string name;
            public bool isFolder;
            public Node parent;

            public Node(string name, bool isFolder, Node parent = null)
            {
                this.name = name;
                this.isFolder = isFolder;
                this.parent = parent;
            }
        }
    }

    public class SkillLocator : MonoBehaviour
    {
        public struct PassiveSkill
        {
            public bool enabled;
            public string skillNameToken, skillDescriptionToken;
            public Sprite icon;
        }

        public GenericSkill primary, secondary, utility, special;
        public PassiveSkill passiveSkill;
    }

    public class GenericSkill : MonoBehaviour
    {
        public enum SkillOverridePriority { Default, Loadout, Upgrade, Replacement, Contextual, Network }

        SkillFamily _skillFamily;
        readonly List<(object source, SkillDef skillDef, SkillOverridePriority priority)> overrides = new List<(object, SkillDef, SkillOverridePriority)>();
        public int stock;
        public float rechargeStopwatch;

        public SkillFamily skillFamily => _skillFamily;
        public SkillDef baseSkill => _skillFamily ? _skillFamily.variants[0].skillDef : null;

        // While overrides are set, the one of the highest priority stands in the slot.
        public SkillDef skillDef => overrides.Count == 0 ? baseSkill : overrides.OrderByDescending(o => o.priority).First().skillDef;

        void Awake() => stock = baseSkill ? baseSkill.baseMaxStock : 0;

        public void SetSkillOverride(object source, SkillDef skillDef, SkillOverridePriority priority) => overrides.Add((source, skillDef, priority));
        public void UnsetSkillOverride(object source, SkillDef skillDef, SkillOverridePriority priority) => overrides.Remove((source, skillDef, priority));
        public bool HasSkillOverrideOfPriority(SkillOverridePriority priority) => overrides.Any(o => o.priority == priority);

        public bool ExecuteIfReady()
        {
            var def = skillDef;
            if (stock < def.requiredStock) return false;
            var machine = EntityStateMachine.FindByCustomName(gameObject, def.activationStateMachineName);
            if (!machine || !machine.SetInterruptState(EntityStateCatalog.InstantiateState(def.activationState), def.interruptPriority)) return false;
            stock -= def.stockToConsume;
            return true;
        }

        void FixedUpdate()
        {
            // Recharge reads the base skill's stock and interval, so an override in the slot does
            // not change it; in the game the current skill's values and cooldown reductions set
            // the pace.
            var def = baseSkill;
            if (!def || stock >= def.baseMaxStock) return;
            rechargeStopwatch += Time.fixedDeltaTime;
            if (rechargeStopwatch < def.baseRechargeInterval) return;
            rechargeStopwatch = 0f;
            stock = Math.Min(def.baseMaxStock, stock + def.rechargeStock);
        }
    }

    public class EffectData
    {
        public Vector3 origin;
        public Quaternion rotation = Quaternion.identity;
        public float genericFloat;
        public GameObject rootObject;
        public void SetHurtBoxReference(HurtBox hurtBox) => rootObject = hurtBox ? hurtBox.gameObject : null;
    }

    public class EffectComponent : MonoBehaviour
    {
        public bool applyScale, parentToReferencedTransform, positionAtReferencedTransform;
        public EffectIndex effectIndex;
        public string soundName;

        void Start()
        {
            if (!string.IsNullOrEmpty(soundName)) AkSoundEngine.PostEvent(soundName, gameObject);
        }
    }

    public class VFXAttributes : MonoBehaviour
    {
        public enum VFXPriority { Low, Medium, Always }
        public VFXPriority vfxPriority;
    }

    public class DestroyOnTimer : MonoBehaviour
    {
        public float duration;
        float age;

        void FixedUpdate()
        {
            age += Time.fixedDeltaTime;
            if (age >= duration) Destroy(gameObject);
        }
    }

    public static class EffectManager
    {
        /// <summary>
        /// The transmit flag is ignored, so nothing reaches other players as it does in the game,
        /// and of the effect data only position, rotation and the parent are used.
        /// </summary>
        public static void SpawnEffect(GameObject effectPrefab, EffectData effectData, bool transmit)
        {
            var effect = UnityEngine.Object.Instantiate(effectPrefab, effectData.origin, effectData.rotation);
            var component = effect.GetComponent<EffectComponent>();
            if (component && effectData.rootObject && component.parentToReferencedTransform) effect.transform.SetParent(effectData.rootObject.transform);
        }

        public static void SimpleEffect(GameObject effectPrefab, Vector3 position, Quaternion rotation, bool transmit) =>
            SpawnEffect(effectPrefab, new EffectData { origin = position, rotation = rotation }, transmit);

        public static void SimpleMuzzleFlash(GameObject effectPrefab, GameObject obj, string muzzleName, bool transmit)
        {
            var muzzle = obj.GetComponent<ModelLocator>().modelTransform.GetComponent<ChildLocator>().FindChild(muzzleName);
            SpawnEffect(effectPrefab, new EffectData { origin = muzzle.position, rootObject = muzzle.gameObject }, transmit);
        }
    }
}

namespace RoR2.ConVar
{
    public class BaseConVar { }
}

namespace RoR2.Skills
{
    public class SkillDef : ScriptableObject
    {
        public SerializableEntityStateType activationState;
        public string activationStateMachineName, skillName, skillNameToken, skillDescriptionToken;
        public int baseMaxStock = 1, rechargeStock = 1, requiredStock = 1, stockToConsume = 1;
        public float baseRechargeInterval;
        public bool beginSkillCooldownOnSkillEnd, canceledFromSprinting, fullRestockOnAssign, isCombatSkill, mustKeyPress, cancelSprintingOnActivation;
        public InterruptPriority interruptPriority;
        public Sprite icon;
        public string[] keywordTokens;
    }

    public class SkillFamily : ScriptableObject
    {
        public struct Variant
        {
            public SkillDef skillDef;
            public RoR2.ViewablesCatalog.Node viewableNode;
        }

        public Variant[] variants;
    }
}
