// Stand-in for the game's content that src/ loads by path: blank prefabs that hold only the
// components and children that src/ reads, built once each.
using System;
using System.Collections.Generic;
using EntityStates;
using KinematicCharacterController;
using RoR2.Orbs;
using RoR2.Projectile;
using UnityEngine;
using UnityEngine.Networking;
using Object = UnityEngine.Object;

namespace RoR2
{
    internal static class GameContent
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static Object Load(string path)
        {
            if (!loaded.TryGetValue(path, out var asset)) loaded[path] = asset = Build(path);
            return asset;
        }

        static GameObject New(string name, Transform parent, params Type[] components)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            foreach (var type in components) go.AddComponent(type);
            return go;
        }

        static Object Build(string path)
        {
            var name = path.Substring(path.LastIndexOf('/') + 1).Replace(".prefab", "");
            switch (path)
            {
                case "Prefabs/CharacterBodies/CommandoBody":
                    return CommandoBody();
                case "Prefabs/CharacterMasters/CommandoMonsterMaster":
                    return New(name, Object.Inactive, typeof(CharacterMaster));
                case "prefabs/networkedobjects/robocratepod":
                case "Prefabs/GenericFootstepDust":
                case "RoR2/Base/Common/VFX/OmniImpactVFX.prefab":
                case "RoR2/Base/Common/VFX/OmniImpactVFXMedium.prefab":
                case "RoR2/Base/Common/VFX/OmniImpactVFXLarge.prefab":
                case "RoR2/Base/Common/VFX/OmniImpactVFXSlash.prefab":
                    return New(name, Object.Inactive);
                case "RoR2/Base/NovaOnHeal/DevilOrbEffect.prefab":
                    var orb = New(name, Object.Inactive, typeof(OrbEffect)).GetComponent<OrbEffect>();
                    orb.startVelocity1 = new Vector3(-10f, 10f, -10f);
                    orb.startVelocity2 = new Vector3(10f, 20f, 10f);
                    orb.movementCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
                    return orb.gameObject;
                case "RoR2/Base/Shaders/HGStandard.shader":
                    return new Shader { name = name };
                case "RoR2/Base/Bandit2/Bandit2ShivProjectile.prefab":
                    var shiv = Projectile(name, typeof(ProjectileSimple), typeof(ProjectileSingleTargetImpact), typeof(ProjectileStickOnImpact), typeof(SphereCollider));
                    shiv.GetComponent<ProjectileSimple>().desiredForwardSpeed = 60f;
                    return shiv;
                case "RoR2/Base/Saw/Sawmerang.prefab":
                    var saw = Projectile(name, typeof(BoomerangProjectile), typeof(ProjectileOverlapAttack), typeof(ProjectileDotZone), typeof(BoxCollider));
                    saw.transform.localScale = new Vector3(2f, 2f, 2f);
                    saw.GetComponent<BoomerangProjectile>().travelSpeed = 60f;
                    saw.GetComponent<BoomerangProjectile>().charge = 1f;
                    saw.GetComponent<ProjectileDotZone>().damageCoefficient = 0.25f;
                    return saw;
                case "RoR2/Base/Commando/FMJRamping.prefab":
                    var fmj = Projectile(name, typeof(ProjectileSimple), typeof(ProjectileOverlapAttack));
                    fmj.GetComponent<ProjectileSimple>().desiredForwardSpeed = 80f;
                    fmj.transform.GetChild(0).localScale = new Vector3(1f, 2f, 3f);
                    return fmj;
            }
            return null;
        }

        static GameObject Projectile(string name, params Type[] components)
        {
            var projectile = New(name, Object.Inactive, typeof(ProjectileController), typeof(ProjectileDamage));
            foreach (var type in components) projectile.AddComponent(type);
            New("Child", projectile.transform);
            return projectile;
        }

        static GameObject CommandoBody()
        {
            var body = New("CommandoBody", Object.Inactive, typeof(NetworkIdentity), typeof(CharacterDirection), typeof(CharacterBody), typeof(CharacterMotor),
                typeof(InputBankTest), typeof(CameraTargetParams), typeof(ModelLocator), typeof(HealthComponent), typeof(Interactor), typeof(InteractionDriver),
                typeof(SfxLocator), typeof(Rigidbody), typeof(KinematicCharacterMotor), typeof(SkillLocator), typeof(CharacterDeathBehavior));
            var skills = body.GetComponent<SkillLocator>();
            skills.primary = body.AddComponent<GenericSkill>();
            skills.secondary = body.AddComponent<GenericSkill>();
            skills.utility = body.AddComponent<GenericSkill>();
            skills.special = body.AddComponent<GenericSkill>();
            var machines = new List<EntityStateMachine>();
            foreach (var machineName in new[] { "Body", "Weapon", "Slide" })
            {
                var machine = body.AddComponent<EntityStateMachine>();
                machine.customName = machineName;
                machine.initialStateType = machine.mainStateType = new SerializableEntityStateType(machineName == "Body" ? typeof(GenericCharacterMain) : typeof(Idle));
                machines.Add(machine);
            }
            body.AddComponent<NetworkStateMachine>().stateMachines = machines.ToArray();
            body.GetComponent<CharacterDeathBehavior>().deathStateMachine = machines[0];
            body.GetComponent<Rigidbody>().mass = 100f;
            body.GetComponent<CameraTargetParams>().cameraParams = ScriptableObject.CreateInstance<ScriptableObject>();

            var stats = body.GetComponent<CharacterBody>();
            stats.baseMaxHealth = 110f;
            stats.baseDamage = 12f;
            stats.baseAttackSpeed = 1f;
            stats.baseMoveSpeed = 7f;
            stats.baseCrit = 1f;
            body.GetComponent<HealthComponent>().health = 110f;

            var modelBase = New("ModelBase", body.transform);
            var model = New("mdlCommandoDualies", modelBase.transform, typeof(Animator), typeof(ChildLocator), typeof(CharacterModel), typeof(HurtBoxGroup));
            var hurtBox = New("HurtBox", model.transform, typeof(CapsuleCollider), typeof(HurtBox)).GetComponent<HurtBox>();
            hurtBox.healthComponent = body.GetComponent<HealthComponent>();
            hurtBox.hurtBoxGroup = model.GetComponent<HurtBoxGroup>();
            hurtBox.hurtBoxGroup.hurtBoxes = new[] { hurtBox };
            hurtBox.hurtBoxGroup.mainHurtBox = hurtBox;
            var renderer = New("CommandoMesh", model.transform, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();
            model.GetComponent<CharacterModel>().baseRendererInfos = new[] { new CharacterModel.RendererInfo { renderer = renderer, defaultMaterial = new Material((Shader)null) { name = "matCommando" } } };
            var locator = body.GetComponent<ModelLocator>();
            locator.modelBaseTransform = modelBase.transform;
            locator.modelTransform = model.transform;
            New("CameraPivot", body.transform);
            stats.aimOriginTransform = New("AimOrigin", body.transform).transform;
            return body;
        }
    }
}
