/*
 * Builds and registers a custom playable survivor when BepInEx loads the plugin. Awake fills the
 * asset bundle and shared prefabs first, then clones the commando body into the static
 * characterPrefab. It strips the clone's visuals and rebuilds the model, physics, hurtbox,
 * animation and state-machine wiring around the bundled model. It then registers entity states,
 * the survivor definition, the skill families and a master, and installs hooks last.
 * RegisterCharacter and every skill setup read characterPrefab, so CreatePrefab must run before
 * them. SpecialSetup also leaves a separate override skill in the static ultOverride for other
 * code to swap in.
 */
using BepInEx;
using System;
using R2API.Networking;
using R2API.Utils;
using R2API;
using RoR2;
using RoR2.Skills;
using System.Runtime.CompilerServices;
using BepInEx.Configuration;
using System.Collections.Generic;
using UnityEngine;
using EntityStates;
using System.Linq;
using EntityStates.Commando;
using KinematicCharacterController;
using System.ComponentModel;
namespace Syribex
{
    /// <summary>
    /// Each of these R2API modules is a hard dependency, so BepInEx will not load this plugin
    /// unless all of them are present.
    /// </summary>
    [BepInDependency("com.bepis.r2api.content_management", BepInDependency.DependencyFlags.HardDependency)]
    [BepInDependency("com.bepis.r2api.language", BepInDependency.DependencyFlags.HardDependency)]
    [BepInDependency("com.bepis.r2api.loadout", BepInDependency.DependencyFlags.HardDependency)]
    [BepInDependency("com.bepis.r2api.networking", BepInDependency.DependencyFlags.HardDependency)]
    [BepInDependency("com.bepis.r2api.prefab", BepInDependency.DependencyFlags.HardDependency)]
    [BepInDependency("com.bepis.r2api.sound", BepInDependency.DependencyFlags.HardDependency)]
    [BepInDependency("com.bepis.r2api.orb", BepInDependency.DependencyFlags.HardDependency)]
    [BepInDependency("com.bepis.r2api.recalculatestats", BepInDependency.DependencyFlags.HardDependency)]
    [BepInDependency("com.bepis.r2api.damagetype", BepInDependency.DependencyFlags.HardDependency)]
    [BepInDependency("com.bepis.r2api", BepInDependency.DependencyFlags.HardDependency)]
    [BepInPlugin(MODUID, MODNAME, VERSION)]
    [R2API.Utils.NetworkCompatibility(R2API.Utils.CompatibilityLevel.EveryoneMustHaveMod, VersionStrictness.EveryoneNeedSameModVersion)]
    public class MainPlugin : BaseUnityPlugin
    {
        /// <summary>
        /// The plugin id given to BepInPlugin. With the NetworkCompatibility setting below, every
        /// player in a lobby needs this mod at exactly this VERSION.
        /// </summary>
        public const string MODUID = "com.Garterio.Syribex";
        public const string MODNAME = "Syribex";
        public const string VERSION = "1.0.2";

         public const string SURVIVORNAME = "Syribex";
        public const string SURVIVORNAMEKEY = "SYRIBEX";

        /// <summary>
        /// Set once by CreatePrefab and read afterwards by RegisterCharacter and all the skill
        /// setup methods, so it is null until CreatePrefab has run.
        /// </summary>
        public static GameObject characterPrefab; // the prefab thats going to be instantiated in game to become your character

        /// <summary>
        /// The same light grey tints the in-game body and the survivor's primary color on the
        /// character select screen.
        /// </summary>
        private static readonly Color characterColor = new Color(0.7f, 0.7f, 0.7f);
        /// <summary>
        /// A second special skill built in SpecialSetup. It is not put in any skill family here, so
        /// other code reaches it only through this field, which stays null until SpecialSetup has
        /// run.
        /// </summary>
        internal static SkillDef ultOverride;
     
            

        /// <summary>
        /// The order matters. Assets must be loaded before CreatePrefab loads the model and sprites
        /// from the bundle. CreatePrefab must fill characterPrefab before RegisterCharacter builds
        /// the survivor and skills from it. Hooks go in last, once the content exists.
        /// </summary>
        private void Awake()
        {
            Assets.PopulateAssets();
            Prefabs.CreatePrefabs();

            // Must come before RegisterCharacter, which builds the survivor def, display model and
            // skills from the static prefab this call fills in.
            CreatePrefab();

           
            // hook everything up
            RegisterStates();
            // Also runs SkillSetup, so the prefab's skills are only complete after this returns.
            RegisterCharacter();
            Hook.Hooks();

           
        }

        // basically just instantiates the prefab, which will be used to make your survivor.
        internal static void CreatePrefab()
        {
            //this creates a clone of the commando body perfectly fine
            characterPrefab = R2API.PrefabAPI.InstantiateClone(RoR2.LegacyResourcesAPI.Load<GameObject>("Prefabs/CharacterBodies/CommandoBody"), "SyribexBody", true);


            // Gives the owning client authority over this body's NetworkIdentity, so the player's
            // own client can drive its networked state.
            characterPrefab.GetComponent<UnityEngine.Networking.NetworkIdentity>().localPlayerAuthority = true;
            // Added to the prefab itself, so every body spawned from it carries its own
            // AxeBehaviour instance.
            characterPrefab.AddComponent<AxeBehaviour>();

       
            // Removes the cloned commando visuals, camera pivot and aim origin so new objects can
            // take their place. Transform.Find matches these exact child names, so a renamed child
            // would make .gameObject throw.
            Destroy(characterPrefab.transform.Find("ModelBase").gameObject);
            Destroy(characterPrefab.transform.Find("CameraPivot").gameObject);
            Destroy(characterPrefab.transform.Find("AimOrigin").gameObject);


            // The bundled model becomes the visual. Its transform is reparented under the new
            // ModelBase below.
            GameObject model = Assets.MainAssetBundle.LoadAsset<GameObject>("syribex");

            //creation of modelbase, the parent to the actual model
            GameObject modelBase = new GameObject("ModelBase");
            modelBase.transform.parent = characterPrefab.transform;
            // Drops the whole visual 0.94 units below the body root. Everything parented to
            // modelBase inherits this offset.
            modelBase.transform.localPosition = new Vector3(0f, -0.94f, 0f);
            modelBase.transform.localRotation = Quaternion.identity;
            modelBase.transform.localScale = new Vector3(1f, 1f, 1f);

            //aimOrigin gameobject, where the character aims from
            GameObject aimOrigin = new GameObject("AimOrigin");
            aimOrigin.transform.parent = modelBase.transform;
            // The offset is relative to modelBase, so the aim point ends up 1.4 − 0.94 = 0.46
            // units above the body root.
            aimOrigin.transform.localPosition = new Vector3(0f, 1.4f, 0f);
            aimOrigin.transform.localRotation = Quaternion.identity;
            aimOrigin.transform.localScale = Vector3.one;

            Transform modelTransform = model.transform;
            // The model is zeroed under modelBase, so its final placement comes only from
            // modelBase's offset.
            modelTransform.parent = modelBase.transform;
            modelTransform.localPosition = Vector3.zero;
            modelTransform.localScale = new Vector3(1f, 1f, 1f);
            modelTransform.localRotation = Quaternion.identity;

            //again, this aligns the body to match our model
            CharacterDirection characterDirection = characterPrefab.GetComponent<CharacterDirection>();
            characterDirection.moveVector = Vector3.zero;
            // CharacterDirection turns this transform toward the movement direction. At 720
            // degrees per second, a full 180° turn takes 0.25 s.
            characterDirection.targetTransform = modelBase.transform;
            characterDirection.overrideAnimatorForwardTransform = null;
            characterDirection.rootMotionAccumulator = null;
            // Takes the first Animator found on the model or its children.
            characterDirection.modelAnimator = model.GetComponentInChildren<Animator>();
            characterDirection.driveFromRootRotation = false;
            characterDirection.turnSpeed = 720f;

            //now we adjust the stats and such to our character's design

            CharacterBody characterBody = characterPrefab.GetComponent<CharacterBody>();
            characterBody.name = "SyribexBody";
            // These tokens get their text from the LanguageAPI entries added in RegisterCharacter.
            characterBody.baseNameToken = "SYRIBEX_NAME";
            characterBody.subtitleNameToken = "SYRIBEX_SUBTITLE";

            // This is an assignment, not an OR, so it replaces every flag the commando clone
            // carried with just ImmuneToExecutes.
            characterBody.bodyFlags = CharacterBody.BodyFlags.ImmuneToExecutes;
            characterBody.rootMotionInMainState = false;
            characterBody.mainRootSpeed = 0f;
            // Stats grow linearly per level above 1. For example, max health at level 3 is 110 +
            // 35 × 2 = 180, and base damage at level 5 is 12 + 2.4 × 4 = 21.6.
            characterBody.baseMaxHealth = 110f;
            characterBody.levelMaxHealth = 35f;
            characterBody.baseRegen = 1f;
            characterBody.levelRegen = 0.33f;
            characterBody.baseMaxShield = 0f;
            characterBody.levelMaxShield = 0f;
            characterBody.baseMoveSpeed = 7f;
            characterBody.levelMoveSpeed = 0f;
            characterBody.baseAcceleration = 110f;
            characterBody.baseJumpPower = 15f;
            characterBody.levelJumpPower = 0f;
            characterBody.baseDamage = 12f;
            characterBody.levelDamage = 2.4f;
            characterBody.baseAttackSpeed = 1f;
            characterBody.levelAttackSpeed = 0f;
            characterBody.baseCrit = 1f;
            characterBody.levelCrit = 0f;
            characterBody.baseArmor = 0f;
            characterBody.levelArmor = 0f;
            characterBody.baseJumpCount = 1;
            // Sprinting multiplies move speed, so the base sprint speed is 7 × 1.45 = 10.15.
            characterBody.sprintingSpeedMultiplier = 1.45f;
            characterBody.wasLucky = false;
            characterBody.hideCrosshair = false;
            characterBody.aimOriginTransform = aimOrigin.transform;
            characterBody.hullClassification = HullClassification.Human;
            // The portrait field takes a texture, so the texture is pulled out of the bundled
            // sprite.
            characterBody.portraitIcon = Assets.MainAssetBundle.LoadAsset<Sprite>("portrait").texture;
            characterBody.isChampion = false;
            characterBody.currentVehicle = null;
            // Skin index 0 selects the first entry of the skins array built below, the "base"
            // skin.
            characterBody.skinIndex = 0u;
            characterBody.preferredPodPrefab = RoR2.LegacyResourcesAPI.Load<GameObject>("prefabs/networkedobjects/robocratepod");
            characterBody.bodyColor = characterColor;

            CharacterMotor characterMotor = characterPrefab.GetComponent<CharacterMotor>();
            characterMotor.walkSpeedPenaltyCoefficient = 1f;
            characterMotor.characterDirection = characterDirection;
            characterMotor.muteWalkMotion = false;
            characterMotor.mass = 160f;
            characterMotor.airControl = 0.25f;
            characterMotor.disableAirControlUntilCollision = false;
            characterMotor.generateParametersOnAwake = true;

            InputBankTest inputBank = characterPrefab.GetComponent<InputBankTest>();
            inputBank.moveVector = Vector3.zero;


            CameraTargetParams cameraTargetParams = characterPrefab.GetComponent<CameraTargetParams>();
            // A second load of the commando body is used only to copy its camera parameters, so
            // the camera framing matches the commando's.
            cameraTargetParams.cameraParams = RoR2.LegacyResourcesAPI.Load<GameObject>("Prefabs/CharacterBodies/CommandoBody").GetComponent<CameraTargetParams>().cameraParams;
            cameraTargetParams.cameraPivotTransform = null;
            cameraTargetParams.recoil = Vector2.zero;
            cameraTargetParams.dontRaycastToPivot = false;

     

            ModelLocator modelLocator = characterPrefab.GetComponent<ModelLocator>();
            // Points the locator at the new model and base rather than the destroyed commando
            // ModelBase. Other components find the visuals through these fields.
            modelLocator.modelTransform = modelTransform;
            modelLocator.modelBaseTransform = modelBase.transform;
            modelLocator.dontReleaseModelOnDeath = false;
            modelLocator.autoUpdateModelTransform = true;
            modelLocator.dontDetatchFromParent = false;
            modelLocator.noCorpse = false;
            modelLocator.normalizeToFloor = false;
            modelLocator.preserveModel = false;
          
            //here we have something that holds all the separate skin objects in the transform list of our actual model
            ChildLocator childLocator = model.GetComponent<ChildLocator>();
            
            // CharacterModel goes on the model itself, and the loop below lists every skinned
            // renderer under it.
            CharacterModel characterModel = model.AddComponent<CharacterModel>();
            SkinnedMeshRenderer[] renderers = model.GetComponentsInChildren<SkinnedMeshRenderer>();
            List<CharacterModel.RendererInfo> rendererInfos = new List<CharacterModel.RendererInfo>();
            // Each renderer gets a fresh material made from its current main texture, and the
            // RendererInfo order follows the renderers array order. The indexed lookups further
            // down depend on that order.
            for (int i = 0; i < renderers.Length; i++)
            {
                rendererInfos.Add(new CharacterModel.RendererInfo
                {
                    renderer = renderers[i],
                    defaultMaterial = Utils.InstantiateMaterial(renderers[i].material.mainTexture),
                    defaultShadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On,
                    ignoreOverlays = false
                });

            }
            // Array positions line up with the renderers array, so defaultRendererInfos[i]
            // describes renderers[i].
            CharacterModel.RendererInfo[] defaultRendererInfos = rendererInfos.ToArray();
            characterModel.body = characterBody;
            characterModel.baseRendererInfos = defaultRendererInfos;
            characterModel.autoPopulateLightInfos = true;
            characterModel.invisibilityCount = 0;
            characterModel.temporaryOverlays = new List<TemporaryOverlay>();

            // mainSkinnedMeshRenderer is set through reflection by field name to the first skinned
            // renderer. With no skinned renderers, renderers[0] throws.
            Reflection.SetFieldValue<SkinnedMeshRenderer>(characterModel, "mainSkinnedMeshRenderer", renderers[0]);

            //now for making our actual character skins
            ModelSkinController modelSkinController = model.AddComponent<ModelSkinController>();

            // These name tokens are the keys passed to CreateNewSkinDefInfo below, so a key here
            // and its use there must match exactly.
            LanguageAPI.Add("DRAVENBODY_DEFAULT_SKIN_NAME", "Default");
            LanguageAPI.Add("DRAVENBODY_SKIN01_NAME", "Soul Reaver");
            LanguageAPI.Add("DRAVENBODY_SKIN02_NAME", "Gladiator");
            LanguageAPI.Add("DRAVENBODY_SKIN03_NAME", "Primetime");
            LanguageAPI.Add("DRAVENBODY_SKIN04_NAME", "Pool Party");

            LanguageAPI.Add("DRAVENBODY_SKIN05_NAME", "Beast Hunter");
            LanguageAPI.Add("DRAVENBODY_SKIN06_NAME", "Santa");

            LanguageAPI.Add("DRAVENBODY_SKIN07_NAME", "Mecha Kingdoms");
            LanguageAPI.Add("DRAVENBODY_SKIN08_NAME", "Ruined");

            LanguageAPI.Add("DRAVENBODY_SKIN09_NAME", "Debonair");
            LanguageAPI.Add("DRAVENBODY_SKIN10_NAME", "Fright Night");
            LanguageAPI.Add("DRAVENBODY_SKIN11_NAME", "High Noon");

            // List position is the skin number: 0 is "base" and 1 to 11 are skin01 to skin11. If
            // the ChildLocator has no child with one of these names, the .gameObject access fails.
            List<GameObject> skinObjects = new List<GameObject>
            {
                //this finds the 12 different skin objects we will be setting up now
                childLocator.FindChild("base").gameObject,
                childLocator.FindChild("skin01").gameObject,
                childLocator.FindChild("skin02").gameObject,
                childLocator.FindChild("skin03").gameObject,
                childLocator.FindChild("skin04").gameObject,
                childLocator.FindChild("skin05").gameObject,
                childLocator.FindChild("skin06").gameObject,
                childLocator.FindChild("skin07").gameObject,
                childLocator.FindChild("skin08").gameObject,
                childLocator.FindChild("skin09").gameObject,
                childLocator.FindChild("skin10").gameObject,
                childLocator.FindChild("skin11").gameObject,
            };

            // Attaches SkinTextureSwapBehaviour to the skin10 object and gives it the material of
            // renderer info index 10. This needs at least 11 skinned renderers on the model.
            skinObjects[10].AddComponent<SkinTextureSwapBehaviour>().mat = defaultRendererInfos[10].defaultMaterial;

            // Each SkinDef pairs a name token with the child name of its skin object and gets the
            // full object list and the default renderer infos. Its array position becomes the
            // skin's index, with index 0 the default.
            modelSkinController.skins = new SkinDef[]
            {
                   R2API.LoadoutAPI.CreateNewSkinDef(Utils.CreateNewSkinDefInfo(skinObjects, model, "DRAVENBODY_DEFAULT_SKIN_NAME", "base", defaultRendererInfos)),
                 R2API.LoadoutAPI.CreateNewSkinDef(Utils.CreateNewSkinDefInfo(skinObjects, model, "DRAVENBODY_SKIN01_NAME", "skin01", defaultRendererInfos)),
                 R2API.LoadoutAPI.CreateNewSkinDef(Utils.CreateNewSkinDefInfo(skinObjects, model, "DRAVENBODY_SKIN02_NAME", "skin02", defaultRendererInfos)),
               R2API.LoadoutAPI.CreateNewSkinDef(Utils.CreateNewSkinDefInfo(skinObjects, model, "DRAVENBODY_SKIN03_NAME", "skin03", defaultRendererInfos)),
               R2API.LoadoutAPI.CreateNewSkinDef(Utils.CreateNewSkinDefInfo(skinObjects, model, "DRAVENBODY_SKIN04_NAME", "skin04", defaultRendererInfos)),
               R2API.LoadoutAPI.CreateNewSkinDef(Utils.CreateNewSkinDefInfo(skinObjects, model, "DRAVENBODY_SKIN05_NAME", "skin05", defaultRendererInfos)),
               R2API.LoadoutAPI.CreateNewSkinDef(Utils.CreateNewSkinDefInfo(skinObjects, model, "DRAVENBODY_SKIN06_NAME", "skin06", defaultRendererInfos)),
               R2API.LoadoutAPI.CreateNewSkinDef(Utils.CreateNewSkinDefInfo(skinObjects, model, "DRAVENBODY_SKIN07_NAME", "skin07", defaultRendererInfos)),
               R2API.LoadoutAPI.CreateNewSkinDef(Utils.CreateNewSkinDefInfo(skinObjects, model, "DRAVENBODY_SKIN08_NAME", "skin08", defaultRendererInfos)),
               R2API.LoadoutAPI.CreateNewSkinDef(Utils.CreateNewSkinDefInfo(skinObjects, model, "DRAVENBODY_SKIN09_NAME", "skin09", defaultRendererInfos)),
               R2API.LoadoutAPI.CreateNewSkinDef(Utils.CreateNewSkinDefInfo(skinObjects, model, "DRAVENBODY_SKIN10_NAME", "skin10", defaultRendererInfos)),
               R2API.LoadoutAPI.CreateNewSkinDef(Utils.CreateNewSkinDefInfo(skinObjects, model, "DRAVENBODY_SKIN11_NAME", "skin11", defaultRendererInfos)),
        };

            HealthComponent health = characterPrefab.GetComponent<HealthComponent>();
            // Sets the prefab's starting health to 110, equal to baseMaxHealth, with no shield or
            // barrier.
            health.health = 110f;
            health.shield = 0f;
            health.barrier = 0f;
            health.magnetiCharge = 0f;
            health.body = null;
            health.dontShowHealthbar = false;
            health.globalDeathEventChanceCoefficient = 1f;
            // Caps interaction range at 3 units.
            characterPrefab.GetComponent<Interactor>().maxInteractionDistance = 3f;
            characterPrefab.GetComponent<InteractionDriver>().highlightInteractor = true;

            SfxLocator sfxLocator = characterPrefab.GetComponent<SfxLocator>();
            sfxLocator.deathSound = "Play_ui_player_death";
            // An empty string in these slots means no sound is played for that event.
            sfxLocator.barkSound = "";
            sfxLocator.openSound = "";
            sfxLocator.landingSound = "Play_char_land";
            sfxLocator.fallDamageSound = "Play_char_land_fall_damage";
            sfxLocator.aliveLoopStart = "";
            sfxLocator.aliveLoopStop = "";

            Rigidbody rigidbody = characterPrefab.GetComponent<Rigidbody>();
            rigidbody.mass = 100f;
            rigidbody.drag = 0f;
            rigidbody.angularDrag = 0f;
            // The body is kinematic and has no gravity, because KinematicCharacterMotor moves it
            // instead of Unity physics.
            rigidbody.useGravity = false;
            rigidbody.isKinematic = true;
            rigidbody.interpolation = RigidbodyInterpolation.None;
            rigidbody.collisionDetectionMode = CollisionDetectionMode.Discrete;
            rigidbody.constraints = RigidbodyConstraints.None;


            // The capsule comes from the bundled model's "collider" child, not from the body root,
            // and the hurtbox below is added onto that same object.
            CapsuleCollider capsuleCollider = childLocator.FindChild("collider").GetComponent<CapsuleCollider>();
            capsuleCollider.isTrigger = false;
            capsuleCollider.material = null;


            KinematicCharacterMotor kinematicCharacterMotor = characterPrefab.GetComponent<KinematicCharacterMotor>();
            // Links the motor to this body's character motor, the model's capsule and the
            // kinematic rigidbody above.
            kinematicCharacterMotor.CharacterController = characterMotor;
            kinematicCharacterMotor.Capsule = capsuleCollider;
            kinematicCharacterMotor.Rigidbody = rigidbody;
            kinematicCharacterMotor.DetectDiscreteCollisions = false;
            kinematicCharacterMotor.GroundDetectionExtraDistance = 0f;
            // The body can climb steps up to 0.2 units high and at least 0.1 deep, and can stand
            // on slopes up to 55 degrees.
            kinematicCharacterMotor.MaxStepHeight = 0.2f;
            kinematicCharacterMotor.MinRequiredStepDepth = 0.1f;
            kinematicCharacterMotor.MaxStableSlopeAngle = 55f;
            kinematicCharacterMotor.MaxStableDistanceFromLedge = 0.5f;
            kinematicCharacterMotor.PreventSnappingOnLedges = false;
            kinematicCharacterMotor.MaxStableDenivelationAngle = 55f;
            // RigidbodyInteractionType.None means the motor does not push rigidbodies it bumps
            // into.
            kinematicCharacterMotor.RigidbodyInteractionType = RigidbodyInteractionType.None;
            kinematicCharacterMotor.PreserveAttachedRigidbodyMomentum = true;
            kinematicCharacterMotor.HasPlanarConstraint = false;
            kinematicCharacterMotor.PlanarConstraintAxis = Vector3.up;
            kinematicCharacterMotor.StepHandling = StepHandlingMethod.None;
            kinematicCharacterMotor.LedgeHandling = true;
            kinematicCharacterMotor.InteractiveRigidbodyHandling = true;
            kinematicCharacterMotor.SafeMovement = false;








            // The group sits on the model and holds the one hurtbox created on the collider
            // object.
            HurtBoxGroup hurtBoxGroup = model.AddComponent<HurtBoxGroup>();

            HurtBox hurtBox = capsuleCollider.gameObject.AddComponent<HurtBox>();
            // The hurtbox goes on the entityPrecise layer, the layer precise hit checks look for.
            hurtBox.gameObject.layer = LayerIndex.entityPrecise.intVal;
            hurtBox.healthComponent = health;
            hurtBox.isBullseye = true;
            hurtBox.damageModifier = HurtBox.DamageModifier.Normal;
            hurtBox.hurtBoxGroup = hurtBoxGroup;
            // indexInGroup must match the hurtbox's position in hurtBoxes (0 here), and
            // bullseyeCount 1 matches its single isBullseye hurtbox.
            hurtBox.indexInGroup = 0;
            hurtBoxGroup.hurtBoxes = (new HurtBox[]
            {
               hurtBox
            });
            hurtBoxGroup.mainHurtBox = hurtBox;
            hurtBoxGroup.bullseyeCount = 1;
            // Aim poses follow the input bank within pitch −50..55 and yaw −44..44 degrees
            // relative to the character direction.
            AimAnimator aimAnimator = model.AddComponent<AimAnimator>();
            aimAnimator.inputBank = inputBank;
            aimAnimator.directionComponent = characterDirection;
            aimAnimator.pitchRangeMax = 55f;
            aimAnimator.pitchRangeMin = -50f;
            aimAnimator.yawRangeMin = -44f;
            aimAnimator.yawRangeMax = 44f;
            aimAnimator.pitchGiveupRange = 30f;
            aimAnimator.yawGiveupRange = 10f;
            aimAnimator.giveupDuration = 8f;

            FootstepHandler footstepHandler = model.AddComponent<FootstepHandler>();
            // An empty sprint override string leaves the base footstep sound playing while
            // sprinting.
            footstepHandler.baseFootstepString = "Play_player_footstep";
            footstepHandler.sprintFootstepOverrideString = "";
            footstepHandler.enableFootstepDust = true;
            footstepHandler.footstepDustPrefab = RoR2.LegacyResourcesAPI.Load<GameObject>("Prefabs/GenericFootstepDust");

            // GetComponent returns the first EntityStateMachine, the one cloned from commando, not
            // the Dash machine added below. Both this lookup and the death machine therefore refer
            // to the same original machine.
            EntityStateMachine entityStateMachine = characterBody.GetComponent<EntityStateMachine>();
            characterPrefab.GetComponent<CharacterDeathBehavior>().deathStateMachine = characterPrefab.GetComponent<EntityStateMachine>();
            // When the body dies, the stock DeathState runs on that first machine.
            characterPrefab.GetComponent<CharacterDeathBehavior>().deathState = new SerializableEntityStateType(typeof(DeathState));


            // A separate machine named "Dash" sits idle until a skill targets it, so its states
            // can run alongside the other machines. The utility skill and ultOverride both name
            // this machine.
            EntityStateMachine dashStateMachine = characterPrefab.AddComponent<EntityStateMachine>();
            dashStateMachine.customName = "Dash";
            dashStateMachine.initialStateType = new SerializableEntityStateType(typeof(Idle));
            dashStateMachine.mainStateType = new SerializableEntityStateType(typeof(Idle));
            // Once the first machine finishes another state, it returns to CharacterMain.
            entityStateMachine.mainStateType = new EntityStates.SerializableEntityStateType(typeof(CharacterMain));

            NetworkStateMachine networkStateMachine = characterBody.GetComponent<NetworkStateMachine>();
            // stateMachines is an array, so it is copied to a list, extended with the Dash machine
            // and written back. Without this the Dash machine would not take part in network state
            // syncing.
            List<EntityStateMachine> stateMachines = networkStateMachine.stateMachines.ToList();
            stateMachines.Add(dashStateMachine);
            networkStateMachine.stateMachines = stateMachines.ToArray();

            // Registers the finished body with the game's content, so it must run only after all
            // the wiring above.
            R2API.ContentAddition.AddBody(characterPrefab);
        }

        private void RegisterStates()
        {
          
            // Each state and skill class used by the SkillDefs is registered here, so the game can
            // refer to and network these types.
            LoadoutAPI.AddSkill(typeof(SyribexSkillState));
            LoadoutAPI.AddSkill(typeof(Primary));
            LoadoutAPI.AddSkill(typeof(PrimaryEnd));
            LoadoutAPI.AddSkill(typeof(Secondary));
            LoadoutAPI.AddSkill(typeof(Utility));
            LoadoutAPI.AddSkill(typeof(Special));
            LoadoutAPI.AddSkill(typeof(SpecialOverride));
            LoadoutAPI.AddSkill(typeof(CharacterMain));
            // Registers the AxeOrb type with the orb system.
            OrbAPI.AddOrb<AxeOrb>();
        }

        private void RegisterCharacter()
        {
            // Each of the four parts uses the same style tag and "< ! >" marker, joined by the
            // platform newline.
            string desc = "<style=cSub>\r\n\r\n< ! > " + Environment.NewLine +
             "<style=cSub>\r\n\r\n< ! > " + Environment.NewLine +
             "<style=cSub>\r\n\r\n< ! > " + Environment.NewLine +
             "<style=cSub>\r\n\r\n< ! > ";


            string outro = "..and so he left.";
            string outroFailure = "..and so he vanished.";


        
            // These keys must match the tokens set on the body in CreatePrefab and on the survivor
            // def below.
            LanguageAPI.Add("SYRIBEX_NAME", "Syribex");
            LanguageAPI.Add("SYRIBEX_DESCRIPTION", desc);
            LanguageAPI.Add("SYRIBEX_SUBTITLE", "");


            LanguageAPI.Add("SYRIBEX_OUTRO", outro);
            LanguageAPI.Add("SYRIBEX_FAIL", outroFailure);

            // The survivor links the body prefab, a display model and the tokens above.
            // unlockableDef is null, so no unlock condition is attached to it.
            SurvivorDef syribex =  UnityEngine.ScriptableObject.CreateInstance<SurvivorDef>();
            syribex.cachedName = "SYRIBEX_NAME";
            syribex.unlockableDef = null;
            syribex.descriptionToken = "SYRIBEX_DESCRIPTION";
            syribex.primaryColor = characterColor;
            syribex.bodyPrefab = characterPrefab;
            // The lobby display model is built from the body's model base, which CreatePrefab
            // stored on the ModelLocator.
            syribex.displayPrefab = Utils.NewDisplayModel(characterPrefab.GetComponent<ModelLocator>().modelBaseTransform.gameObject, "SyribexDisplay");
            syribex.outroFlavorToken = "SYRIBEX_OUTRO";
            // Sort position decides where the survivor appears among the others on the select
            // screen.
            syribex.desiredSortPosition = 4f;
            syribex.mainEndingEscapeFailureFlavorToken = "SYRIBEX_FAIL";
            
            R2API.ContentAddition.AddSurvivorDef(syribex);
            // Skills are built after the survivor def is registered. The def holds a reference to
            // the same prefab, so the GenericSkills added now still end up on it.
            SkillSetup();

            // Clones the commando AI master and points it at this body, so CharacterMaster spawns
            // this survivor's body instead of commando's.
            GameObject masterPrefab = R2API.PrefabAPI.InstantiateClone(RoR2.LegacyResourcesAPI.Load<GameObject>("Prefabs/CharacterMasters/CommandoMonsterMaster"), "SyribexMaster", true);
            CharacterMaster characterMaster = masterPrefab.GetComponent<CharacterMaster>();
            characterMaster.bodyPrefab = characterPrefab;

            // register the CharacterMaster in the game, using the ContentAddition system
            R2API.ContentAddition.AddMaster(masterPrefab);
        }


        /// <summary>
        /// Uses DestroyImmediate rather than Destroy so the cloned GenericSkills are gone right
        /// away. Otherwise they would still exist at the end of the frame alongside the new ones
        /// the setup methods add.
        /// </summary>
        private void SkillSetup()
        {
            //there is already one genericskill component attached if you copied the commando body, well this wants to scour ALL of the genericskill components.
            foreach (var obj in characterPrefab.GetComponentsInChildren<GenericSkill>())
            {
                UnityEngine.Object.DestroyImmediate(obj);
            }

            // Each setup below adds one GenericSkill and fills one SkillLocator slot. Running them
            // in this order adds the skills to the prefab in passive, primary, secondary, utility,
            // special order.
            PassiveSetup();
            PrimarySetup();
            SecondarySetup();
            UtilitySetup();
            SpecialSetup();
        }

        private void PassiveSetup()
        {
            // The passive slot only carries text and an icon. No SkillDef or state is created for
            // it.
            SkillLocator component = characterPrefab.GetComponent<SkillLocator>();
            LanguageAPI.Add("SYRIBEX_PASSIVE_NAME", "Spinning Axe");






            LanguageAPI.Add("SYRIBEX_PASSIVE_DESCRIPTION", "Every <style=cIsUtility>8s</style> gain a Spinning Axe. Spinning Axe deals <style=cIsDamage>245% damage</style> and inflicts <style=cIsDamage>Bleed</style>. Upon hitting the target, the axe then ricochets off of them, flying back to Syribex, gaining Spinning Axe again.");
            component.passiveSkill.enabled = true;
            component.passiveSkill.skillNameToken = "SYRIBEX_PASSIVE_NAME";
            component.passiveSkill.skillDescriptionToken = "SYRIBEX_PASSIVE_DESCRIPTION";
            component.passiveSkill.icon = Assets.MainAssetBundle.LoadAsset<Sprite>("axeBuff");


        }

        /// <summary>
        /// Primary runs on the "Weapon" machine. With zero stock required and consumed, activation
        /// is not held back by charges.
        /// </summary>
        private void PrimarySetup()
        {
            SkillLocator component = characterPrefab.GetComponent<SkillLocator>();
            LanguageAPI.Add("SYRIBEX_M1", "Wicked Blades");
            LanguageAPI.Add("SYRIBEX_M1_DESCRIPTION", "Throw an axe for <style=cIsDamage>130% damage</style>.");

          
            SkillDef skillDef = UnityEngine.ScriptableObject.CreateInstance<SkillDef>();
            skillDef.activationState = new SerializableEntityStateType(typeof(Primary));
            skillDef.activationStateMachineName = "Weapon";
            skillDef.baseMaxStock = 0;
            skillDef.baseRechargeInterval = 0f;
            skillDef.beginSkillCooldownOnSkillEnd = true;
            skillDef.canceledFromSprinting = false;
            skillDef.fullRestockOnAssign = true;
            skillDef.interruptPriority = InterruptPriority.Any;
            skillDef.isCombatSkill = true;
            skillDef.mustKeyPress = false;
            skillDef.cancelSprintingOnActivation = false;
            skillDef.rechargeStock = 0;
            skillDef.requiredStock = 0;
            skillDef.stockToConsume = 0;
            skillDef.icon = Assets.MainAssetBundle.LoadAsset<Sprite>("primary");
            skillDef.skillDescriptionToken = "SYRIBEX_M1_DESCRIPTION";
            skillDef.skillName = "SYRIBEX_M1";
            skillDef.skillNameToken = "SYRIBEX_M1";
            // KEYWORD_AGILE adds the game's Agile keyword box to the tooltip.
            skillDef.keywordTokens = new[] { "KEYWORD_AGILE" };
           
            ContentAddition.AddSkillDef(skillDef);

            // A fresh GenericSkill replaces the ones SkillSetup destroyed and becomes the primary
            // slot.
            component.primary = characterPrefab.AddComponent<GenericSkill>();
            SkillFamily newFamily = UnityEngine.ScriptableObject.CreateInstance<SkillFamily>();

            newFamily.variants = new SkillFamily.Variant[1];
            // The family is written into the private _skillFamily field through reflection.
            // Reading skillFamily back returns the same object, so filling variants[0] afterwards
            // still affects the assigned family.
            component.primary.SetFieldValue("_skillFamily", newFamily);
            SkillFamily skillFamily = component.primary.skillFamily;

            skillFamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = skillDef,
                viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)

            };

            // Registers the family with the game only after its single variant has been filled in.
            ContentAddition.AddSkillFamily(skillFamily);
        }

        /// <summary>
        /// Secondary holds one charge that recharges in 4 s, and the cooldown starts only when the
        /// Secondary state ends. It runs on the machine named "Slide".
        /// </summary>
        private void SecondarySetup()
        {
            SkillLocator component = characterPrefab.GetComponent<SkillLocator>();
            LanguageAPI.Add("SYRIBEX_M2", "Stand Aside");
            LanguageAPI.Add("SYRIBEX_M2_DESCRIPTION", "Syribex throws a fan of axes in a line in the target direction, dealing <style=cIsDamage>320% damage</style>, knocking them aside and <style=cIsUtility>Slows</style>.");

           
            SkillDef skillDef = UnityEngine.ScriptableObject.CreateInstance<SkillDef>();
            skillDef.activationState = new SerializableEntityStateType(typeof(Secondary));
            skillDef.activationStateMachineName = "Slide";
            skillDef.baseMaxStock = 1;
            skillDef.baseRechargeInterval = 4f;
            skillDef.beginSkillCooldownOnSkillEnd = true;
            skillDef.canceledFromSprinting = false;
            skillDef.fullRestockOnAssign = false;
            skillDef.interruptPriority = InterruptPriority.Any;
            skillDef.isCombatSkill = true;
            skillDef.mustKeyPress = false;
            skillDef.cancelSprintingOnActivation = false;
            skillDef.rechargeStock = 1;
            skillDef.requiredStock = 1;
            skillDef.stockToConsume = 1;
            skillDef.icon = Assets.MainAssetBundle.LoadAsset<Sprite>("secondary");
            skillDef.skillDescriptionToken = "SYRIBEX_M2_DESCRIPTION";
            skillDef.skillName = "SYRIBEX_M2";
            skillDef.skillNameToken = "SYRIBEX_M2";
            skillDef.keywordTokens = new[] { "KEYWORD_AGILE" };

            ContentAddition.AddSkillDef(skillDef);

            // The same family pattern as PrimarySetup: a new GenericSkill, a one-variant family
            // set through reflection, and then registration.
            component.secondary = characterPrefab.AddComponent<GenericSkill>();
       
            SkillFamily newFamily = UnityEngine.ScriptableObject.CreateInstance<SkillFamily>();
           
            newFamily.variants = new SkillFamily.Variant[1];
            component.secondary.SetFieldValue("_skillFamily", newFamily);
            SkillFamily skillFamily = component.secondary.skillFamily;

            skillFamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = skillDef,
                viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
               

            };

            ContentAddition.AddSkillFamily(skillFamily);
        }

        /// <summary>
        /// Utility runs on the "Dash" machine created in CreatePrefab. It has one charge and a 5 s
        /// cooldown that starts when the state ends.
        /// </summary>
        private void UtilitySetup()
        {
            SkillLocator component = characterPrefab.GetComponent<SkillLocator>();
            LanguageAPI.Add("SYRIBEX_UTIL", "Blood Rush");





            LanguageAPI.Add("SYRIBEX_UTIL_DESCRIPTION", "Syribex enters an adrenaline rush, gaining <style=cIsDamage>25% attack speed</style> as well as <style=cIsUtility>65% movement speed</style>. Hitting an enemy with Wicked Blades while Blood Rush is active, <style=cIsDamage>reduces</style> Spinning Axe <style=cIsUtility>cooldown</style> by <style=cIsUtility>1s</style>.");

         
            SkillDef skillDef = UnityEngine.ScriptableObject.CreateInstance<SkillDef>();
            skillDef.activationState = new SerializableEntityStateType(typeof(Utility));
            skillDef.activationStateMachineName = "Dash";
            skillDef.baseMaxStock = 1;
            skillDef.baseRechargeInterval = 5f;
            skillDef.beginSkillCooldownOnSkillEnd = true;
            skillDef.canceledFromSprinting = false;
            skillDef.fullRestockOnAssign = false;
            skillDef.interruptPriority = InterruptPriority.Any;
            // It is not a combat skill, and mustKeyPress means holding the button does not fire it
            // again.
            skillDef.isCombatSkill = false;
            skillDef.mustKeyPress = true;
            skillDef.cancelSprintingOnActivation = false;
            skillDef.rechargeStock = 1;
            skillDef.requiredStock = 1;
            skillDef.stockToConsume = 1;
            skillDef.icon = Assets.MainAssetBundle.LoadAsset<Sprite>("utility");
            skillDef.skillDescriptionToken = "SYRIBEX_UTIL_DESCRIPTION";
            skillDef.skillName = "SYRIBEX_UTIL";
            skillDef.skillNameToken = "SYRIBEX_UTIL";

            ContentAddition.AddSkillDef(skillDef);

            // The same one-variant family pattern as the other slots.
            component.utility = characterPrefab.AddComponent<GenericSkill>();
          
            SkillFamily newFamily = UnityEngine.ScriptableObject.CreateInstance<SkillFamily>();
           
            newFamily.variants = new SkillFamily.Variant[1];
            component.utility.SetFieldValue("_skillFamily", newFamily);
            SkillFamily skillFamily = component.utility.skillFamily;

            skillFamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = skillDef,
                viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
             

            };

            ContentAddition.AddSkillFamily(skillFamily);
        }

        /// <summary>
        /// Whirling Death uses one charge with a 12 s cooldown and runs on the "Slide" machine. The
        /// recast text refers to the ultOverride skill built at the end of this method.
        /// </summary>
        private void SpecialSetup()
        {
            SkillLocator component = characterPrefab.GetComponent<SkillLocator>();
            LanguageAPI.Add("SYRIBEX_SPEC", "Whirling Death");
            LanguageAPI.Add("SYRIBEX_SPEC_DESCRIPTION", "Syribex hurls two massive axes in the target direction that deal <style=cIsDamage>1100% damage</style>. Recast to force the axes to reverse direction, slowly coming to a stop before homing back to him, dealing the same damage to enemies hit.");
            LanguageAPI.Add("SYRIBEX_SPECOVERRIDE", "Return");
            LanguageAPI.Add("SYRIBEX_SPECOVERRIDE_DESCRIPTION", "Press to return Whirling Death.");


       
              

           
            SkillDef skillDef = UnityEngine.ScriptableObject.CreateInstance<SkillDef>();
            skillDef.activationState = new SerializableEntityStateType(typeof(Special));
            skillDef.activationStateMachineName = "Slide";
            skillDef.baseMaxStock = 1;
            skillDef.baseRechargeInterval = 12f;
            skillDef.beginSkillCooldownOnSkillEnd = true;
            skillDef.canceledFromSprinting = false;
            skillDef.fullRestockOnAssign = false;
            skillDef.interruptPriority = InterruptPriority.Any;
            skillDef.isCombatSkill = true;
            skillDef.mustKeyPress = true;
            skillDef.cancelSprintingOnActivation = false;
            skillDef.rechargeStock = 1;
            skillDef.requiredStock = 1;
            skillDef.stockToConsume = 1;
            skillDef.icon = Assets.MainAssetBundle.LoadAsset<Sprite>("special");
            skillDef.skillDescriptionToken = "SYRIBEX_SPEC_DESCRIPTION";
            skillDef.skillName = "SYRIBEX_SPEC";
            skillDef.skillNameToken = "SYRIBEX_SPEC";
            skillDef.keywordTokens = new[] { "KEYWORD_AGILE" };
           
            ContentAddition.AddSkillDef(skillDef);

            
            
            // The same one-variant family pattern as the other slots.
            component.special = characterPrefab.AddComponent<GenericSkill>();

            SkillFamily newFamily = UnityEngine.ScriptableObject.CreateInstance<SkillFamily>();

            newFamily.variants = new SkillFamily.Variant[1];
            component.special.SetFieldValue("_skillFamily", newFamily);
            SkillFamily skillFamily = component.special.skillFamily;

            skillFamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = skillDef,
                viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
            

            };

            ContentAddition.AddSkillFamily(skillFamily);





            // ultOverride activates SpecialOverride on the "Dash" machine. It uses no stock and
            // has no recharge interval. It is registered as a skill def only and is kept in the
            // static field for other code to assign.
            ultOverride = UnityEngine.ScriptableObject.CreateInstance<SkillDef>();
            ultOverride.activationState = new SerializableEntityStateType(typeof(SpecialOverride));
            ultOverride.activationStateMachineName = "Dash";
            ultOverride.baseMaxStock = 1;
            ultOverride.baseRechargeInterval = 0f;
            ultOverride.beginSkillCooldownOnSkillEnd = true;
            ultOverride.canceledFromSprinting = false;
            ultOverride.fullRestockOnAssign = false;
            ultOverride.interruptPriority = InterruptPriority.Any;
            ultOverride.isCombatSkill = true;
            ultOverride.mustKeyPress = true;
            ultOverride.cancelSprintingOnActivation = false;
            ultOverride.rechargeStock = 0;
            ultOverride.requiredStock = 0;
            ultOverride.stockToConsume = 0;
            ultOverride.icon = Assets.MainAssetBundle.LoadAsset<Sprite>("specialOverride");
            ultOverride.skillDescriptionToken = "SYRIBEX_SPECOVERRIDE_DESCRIPTION";
            ultOverride.skillName = "SYRIBEX_SPECOVERRIDE";
            ultOverride.skillNameToken = "SYRIBEX_SPECOVERRIDE";

            ContentAddition.AddSkillDef(ultOverride);




        }

      

    }
}
