/*
 * Helpers that build and register content at load time: display models, projectile prefabs with
 * spinning ghost models, orb effects, skin definitions, hitboxes, effects and materials. The
 * projectile and orb builders clone a template or asset bundle entry with PrefabAPI, attach
 * visuals from the ghost helpers, then register the result through ContentAddition. The ghost and
 * orb builders share AddRotationComponent and AddScaleComponent for spinning and growing. The
 * remaining methods are lookups and copies: scanning loaded transforms or materials by name,
 * copying public fields between components, and turning a texture into a sprite.
 */
using R2API;
using R2API.Networking;
using RoR2;
using RoR2.ConVar;
using RoR2.Orbs;
using RoR2.Projectile;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace Syribex
{
    static class Utils
    {
        /// <summary>
        /// Clones a model without network registration and disables its CharacterModel. It then
        /// switches every renderer's material to the HGStandard shader, loaded synchronously once
        /// per renderer, and clears the shader keywords. Reading Renderer.material gives each
        /// renderer its own material instance, so the shared asset material is left as it was.
        /// </summary>
        public static GameObject NewDisplayModel(GameObject model, string name)
        {
            GameObject displayParent = PrefabAPI.InstantiateClone(model, name, false);
            displayParent.GetComponentInChildren<CharacterModel>().enabled = false;
            Renderer[] renderers = displayParent.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].material.shader = Addressables.LoadAssetAsync<Shader>("RoR2/Base/Shaders/HGStandard.shader").WaitForCompletion();
                renderers[i].material.shaderKeywords = null;
            }
            return displayParent;
        }
        internal static GameObject SetupNewUtilityProjectile(GameObject target, string name)
        {
            // Every capital R in the name becomes "Utility", e.g. "RAxe" gives
            // "UtilityAxeProjectile" and a prefab named "SyribexUtilityAxeProjectile".
            string newName = name.Replace("R", "Utility") + "Projectile";
            var newGhost = CreateNewUtilityGhost(name);
            var proj = PrefabAPI.InstantiateClone(target, $"Syribex{newName}", true);
            proj.GetComponent<ProjectileController>().ghostPrefab = newGhost;
            ContentAddition.AddProjectile(proj);
            return proj;
        }
        /// <summary>
        /// Builds the non-networked ghost for a utility projectile from the asset bundle entry. The
        /// asset needs a first child with at least two children. That child gets the growing scale
        /// curve, and its two children are turned 90° around Z and spun at +1440 and -1440 around
        /// X, so they rotate against each other.
        /// </summary>
        internal static GameObject CreateNewUtilityGhost(string name)
        {
            GameObject model = Assets.MainAssetBundle.LoadAsset<GameObject>(name);
            GameObject newEffect = PrefabAPI.InstantiateClone(model, name.Replace("R", "Utility") + "ProjectileGhost", false);
            newEffect.AddComponent<ProjectileGhostController>();
            
            Transform transform = newEffect.transform.GetChild(0);
            Utils.AddScaleComponent(transform.gameObject);
            Transform child = transform.GetChild(0);
            child.transform.localRotation = Quaternion.Euler(0, 0, 90);
            Utils.AddRotationComponent(child.gameObject, false, -360f * 4f, Rewired.ComponentControls.Effects.RotateAroundAxis.RotationAxis.PositiveXAxis);
            Transform child2 = transform.GetChild(1);
            child2.transform.localRotation = Quaternion.Euler(0, 0, 90);
            Utils.AddRotationComponent(child2.gameObject, false, 360f * 4f, Rewired.ComponentControls.Effects.RotateAroundAxis.RotationAxis.PositiveXAxis);

            return newEffect;
        }

        internal static GameObject SetupNewOrbEffect(string name, OrbEffect targetOrb)
        {
            // The orb is a networked clone of the bundle asset, with its velocities and movement
            // curve copied from the given OrbEffect template.
            var newOrb = PrefabAPI.InstantiateClone(Assets.MainAssetBundle.LoadAsset<GameObject>(name), $"Syribex{name}OrbEffect",true);
            newOrb.AddComponent<NetworkIdentity>();
            var orbEffect = newOrb.AddComponent<OrbEffect>();
            orbEffect.startVelocity1 = targetOrb.startVelocity1;
            orbEffect.startVelocity2 = targetOrb.startVelocity2;
            orbEffect.endVelocity1 = targetOrb.endVelocity1;
            orbEffect.endVelocity2 = targetOrb.endVelocity2;
            orbEffect.movementCurve = targetOrb.movementCurve;
            // These settings are fixed rather than copied: the orb faces its direction of travel
            // and skips arrival when its target is gone.
            orbEffect.faceMovement = true;
            orbEffect.callArrivalIfTargetIsGone = false;
            orbEffect.startEffect = null;
            orbEffect.startEffectScale = 2f;
            orbEffect.startEffectCopiesRotation = false;
            orbEffect.endEffectScale = 1f;
            orbEffect.endEffectCopiesRotation = false;
            newOrb.AddComponent<Rigidbody>();
            Utils.AddRotationComponent(newOrb.transform.GetChild(0).gameObject, false, 360f * 4f, Rewired.ComponentControls.Effects.RotateAroundAxis.RotationAxis.PositiveXAxis);
            // Registered as an effect that lives 99 s, with no sound and no parenting or
            // positioning at the referenced transform. NetworkIdentity is already present, so
            // RegisterEffect adds no second one.
            RegisterEffect(newOrb, 99f, "", false, false);
            return newOrb;
        }
        /// <summary>
        /// Clones the template as a networked projectile named "Syribex" + name, gives it a
        /// spinning ghost from the bundle asset of the same name, and registers it. removeStick
        /// adds AxeDestroyOnCharacterCollision. index, which defaults to -1, is written only when
        /// the template has an AxeProjectileIndexHolderComponent.
        /// </summary>
        internal static GameObject SetupNewProjectile(GameObject target, string name, int index = -1, bool removeStick = false)
        {
            var proj = PrefabAPI.InstantiateClone(target, $"Syribex{name}", true);
            proj.GetComponent<ProjectileController>().ghostPrefab = NewProjectileGhost(name);
            if (removeStick)
                proj.AddComponent<AxeDestroyOnCharacterCollision>();
            var component = proj.GetComponent<AxeProjectileIndexHolderComponent>();
            if (component)
                component.axeIndex = index;
            ContentAddition.AddProjectile(proj);
            return proj;
        }

        internal static GameObject NewProjectileGhost(string name)
        {
            var ghost = PrefabAPI.InstantiateClone(Assets.MainAssetBundle.LoadAsset<GameObject>(name), $"Syribex{name}ProjectileGhost", false);
            ghost.AddComponent<ProjectileGhostController>();
            ghost.AddComponent<AxeStickEvent>();
            // The first child spins at 1440 around X and also gets the scale curve, since addScale
            // is true.
            AddRotationComponent(ghost.transform.GetChild(0).gameObject, true, 360f * 4f, Rewired.ComponentControls.Effects.RotateAroundAxis.RotationAxis.PositiveXAxis);
            return ghost;
        }

        /// <summary>
        /// objectToEnable is used twice: as the icon sprite's asset name and as the name of the
        /// child to switch on. Each object in childList gets an activation entry that is active
        /// only if its name matches. With duplicate names every match activates, and with no match
        /// every listed child is set inactive.
        /// </summary>
        internal static LoadoutAPI.SkinDefInfo CreateNewSkinDefInfo(List<GameObject> childList, GameObject rootObject, string skinName, string objectToEnable,
            CharacterModel.RendererInfo[] rendererInfos)
        {
            var info = new LoadoutAPI.SkinDefInfo
            {
                BaseSkins = new SkinDef[] { },
                MinionSkinReplacements = new SkinDef.MinionSkinReplacement[] { },
                ProjectileGhostReplacements = new SkinDef.ProjectileGhostReplacement[] { },
                GameObjectActivations = null,
                Icon = Assets.MainAssetBundle.LoadAsset<Sprite>(objectToEnable),
                MeshReplacements = new SkinDef.MeshReplacement[] { },
                Name = skinName,
                NameToken = skinName,
                RendererInfos = rendererInfos,
                RootObject = rootObject,
                UnlockableDef = null
            };

            // Replaces the null activation list set above.
            var gameObjectList = new List<SkinDef.GameObjectActivation>();
            foreach (var gameObjectName in childList)
            {
                var gameObjectActivation = new SkinDef.GameObjectActivation
                {
                    gameObject = gameObjectName,
                    shouldActivate = gameObjectName.name == objectToEnable
                };
                gameObjectList.Add(gameObjectActivation);
            }
            info.GameObjectActivations = gameObjectList.ToArray();
            return info;
        }

        
        /// <summary>
        /// Adds a Rewired RotateAroundAxis in FAST mode with the given rate and axis. With addScale
        /// true it also adds the scale curve to the same object.
        /// </summary>
        internal static void AddRotationComponent(GameObject target, bool addScale = true, float rotationSpeed = 360f*4, Rewired.ComponentControls.Effects.RotateAroundAxis.RotationAxis axis = Rewired.ComponentControls.Effects.RotateAroundAxis.RotationAxis.PositiveXAxis)
        {
            var effect = target.AddComponent<Rewired.ComponentControls.Effects.RotateAroundAxis>();
            effect.fastRotationSpeed = rotationSpeed;
            effect.rotateAroundAxis = axis;
            effect.speed = Rewired.ComponentControls.Effects.RotateAroundAxis.Speed.FAST;
            if (addScale)
                AddScaleComponent(target);
        }

        /// <summary>
        /// The curve runs linearly from 0.8 to 1.5, e.g. 1.15 at its midpoint, with timeMax 0.2.
        /// </summary>
        internal static void AddScaleComponent(GameObject target)
        {
            var scale = target.AddComponent<ObjectScaleCurve>();
            scale.useOverallCurveOnly = true;
            scale.overallCurve = AnimationCurve.Linear(0, 0.8f, 1, 1.5f);
            scale.timeMax = 0.2f;
        }



        /// <summary>
        /// Adds a component of original's runtime type to destination and copies each public field
        /// by reflection. Properties and non-public fields are not copied.
        /// </summary>
        internal static T CopyComponent<T>(T original, GameObject destination) where T : Component
        {
            System.Type type = original.GetType();
            Component copy = destination.AddComponent(type);
            System.Reflection.FieldInfo[] fields = type.GetFields();
            foreach (System.Reflection.FieldInfo field in fields)
            {
                field.SetValue(copy, field.GetValue(original));
            }
            return copy as T;
        }

        /// <summary>
        /// Returns null for a missing texture; otherwise the sprite covers the whole texture, with
        /// its pivot at the centre.
        /// </summary>
        public static Sprite CreateSpriteFromTexture(Texture2D texture)
        {
            if (!texture) return null;
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
        public static GameObject FindInActiveObjectByName(string name)
        {
            // FindObjectsOfTypeAll also returns inactive objects and assets. Only those with no
            // hide flags are compared, and the first exact name match is returned.
            Transform[] objs = Resources.FindObjectsOfTypeAll<Transform>();
            for (int i = 0; i < objs.Length; i++)
            {
                if (objs[i].hideFlags == HideFlags.None)
                {
                    if (objs[i].name == name)
                    {
                        return objs[i].gameObject;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Makes a child at the parent's origin with no rotation, the given scale and the
        /// projectile layer. Each call adds a new HitBoxGroup to the parent holding only this
        /// hitbox and named like it.
        /// </summary>
        public static GameObject CreateHitbox(string name, Transform parent, Vector3 scale)
        {
            GameObject hitbox = new GameObject(name);
            hitbox.transform.SetParent(parent);
            hitbox.transform.localPosition = Vector3.zero;
            hitbox.transform.localRotation = Quaternion.identity;
            hitbox.transform.localScale = scale;

            HitBoxGroup hitBoxGroup = parent.gameObject.AddComponent<HitBoxGroup>();
            HitBox hitBox = hitbox.AddComponent<HitBox>();
            hitbox.layer = LayerIndex.projectile.intVal;

            hitBoxGroup.hitBoxes = new HitBox[] { hitBox };
            hitBoxGroup.groupName = name;
            return hitbox;
        }

        /// <summary>
        /// Prepares a prefab as an effect and adds it through ContentAddition. Components are added
        /// only when missing, so an existing DestroyOnTimer keeps its own duration and an existing
        /// VFXAttributes keeps its priority.
        /// </summary>
        internal static void RegisterEffect(this GameObject effect, float duration = 2f, string sound = "", bool parentToReferencedTransform = true, bool positionAtReferencedTransform = true)
        {
            // Add EffectComponent
            var component = effect.GetComponent<EffectComponent>();
            if (!component)
            {
                component = effect.AddComponent<EffectComponent>();
            }
            if (!effect.GetComponent<DestroyOnTimer>())
                effect.AddComponent<DestroyOnTimer>().duration = duration;
            // Add NetworkIdentity
            if (!effect.GetComponent<NetworkIdentity>())
                effect.AddComponent<NetworkIdentity>();
            // Add VFXAttributes
            if (!effect.GetComponent<VFXAttributes>())
            {
                var vfxAttributes = effect.AddComponent<VFXAttributes>();
                vfxAttributes.vfxPriority = VFXAttributes.VFXPriority.Always;
            }
            // Set index
            component.applyScale = false;
            // Scale is not applied, and the index is left Invalid before the effect is added.
            component.effectIndex = EffectIndex.Invalid;
            component.parentToReferencedTransform = parentToReferencedTransform;
            component.positionAtReferencedTransform = positionAtReferencedTransform;

            component.soundName = sound;

            ContentAddition.AddEffect(effect);
        }

        /// <summary>
        /// Copies the Commando body's first default material, then sets the given texture and a
        /// white tint and clears emission and the normal map.
        /// </summary>
        public static Material InstantiateMaterial(Texture tex)
        {
            Material mat = GameObject.Instantiate<Material>(LegacyResourcesAPI.Load<GameObject>("Prefabs/CharacterBodies/CommandoBody").GetComponentInChildren<CharacterModel>().baseRendererInfos[0].defaultMaterial);

            if (mat)
            {
                mat.SetColor("_Color", Color.white);
                mat.SetTexture("_MainTex", tex);
                mat.SetColor("_EmColor", Color.black);
                mat.SetFloat("_EmPower", 0f);
                mat.SetTexture("_EmTex", null);
                mat.SetFloat("_NormalStrength", 1f);
                mat.SetTexture("_NormalTex", null);

                return mat;
            }
            return mat;
        }

        /// <summary>
        /// Same scan as FindInActiveObjectByName but over materials: the first one with no hide
        /// flags and an exact name, else null.
        /// </summary>
        public static Material FindMaterial(string name)
        {
            Material[] objs = Resources.FindObjectsOfTypeAll<Material>();
            for (int i = 0; i < objs.Length; i++)
            {
                if (objs[i].hideFlags == HideFlags.None)
                {
                    if (objs[i].name == name)
                    {
                        return objs[i];
                    }
                }
            }
            return null;
        }
    }
}
