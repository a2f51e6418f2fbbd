// Stand-in for the game's projectiles and orbs: plain flight each fixed step, a proximity test
// between colliders in place of a physics engine, damage dealt through HealthComponent.TakeDamage.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace RoR2.Projectile
{
    public struct FireProjectileInfo
    {
        public GameObject projectilePrefab, owner, target;
        public Vector3 position;
        public Quaternion rotation;
        public bool useSpeedOverride, useFuseOverride, crit;
        public float damage, force;
        public DamageColorIndex damageColorIndex;
        public ProcChainMask procChainMask;
        public DamageType? damageTypeOverride;
    }

    public struct ProjectileImpactInfo
    {
        public Collider collider;
        public Vector3 estimatedPointOfImpact, estimatedImpactNormal;
    }

    public interface IProjectileImpactBehavior
    {
        void OnProjectileImpact(ProjectileImpactInfo impactInfo);
    }

    public class ProjectileManager
    {
        public static readonly ProjectileManager instance = new ProjectileManager();

        public void FireProjectile(FireProjectileInfo info)
        {
            var projectile = Object.Instantiate(info.projectilePrefab, info.position, info.rotation);
            var controller = projectile.GetComponent<ProjectileController>();
            controller.owner = info.owner;
            controller.procChainMask = info.procChainMask;
            var damage = projectile.GetComponent<ProjectileDamage>();
            damage.damage = info.damage;
            damage.crit = info.crit;
            damage.force = info.force;
            damage.damageColorIndex = info.damageColorIndex;
            if (info.damageTypeOverride.HasValue) damage.damageType = info.damageTypeOverride.Value;
        }

        internal static DamageInfo Damage(GameObject projectile, float coefficient, Vector3 position)
        {
            var damage = projectile.GetComponent<ProjectileDamage>();
            return new DamageInfo
            {
                damage = damage.damage * coefficient,
                crit = damage.crit,
                attacker = projectile.GetComponent<ProjectileController>().owner,
                inflictor = projectile,
                position = position,
                force = projectile.transform.forward * damage.force,
                damageType = damage.damageType,
                damageColorIndex = damage.damageColorIndex
            };
        }
    }

    public class ProjectileController : MonoBehaviour
    {
        public GameObject owner, ghostPrefab;
        public ProjectileGhostController ghost;
        public Object flightSoundLoop;
        public ProcChainMask procChainMask;
        readonly List<Collider> touching = new List<Collider>();

        void Awake()
        {
            if (!ghostPrefab) return;
            ghost = Object.Instantiate(ghostPrefab, transform.position, transform.rotation).GetComponent<ProjectileGhostController>();
            ghost.authorityTransform = transform;
        }

        // Each collider that the projectile's own collider reaches is an impact, once.
        void FixedUpdate()
        {
            var own = GetComponent<Collider>();
            if (!own) return;
            foreach (var other in Resources.FindObjectsOfTypeAll<Collider>())
            {
                if (!other.gameObject.activeInHierarchy || touching.Contains(other) || other.transform.root.GetComponent<ProjectileController>()) continue;
                if (owner && other.transform.IsChildOf(owner.transform)) continue;
                var point = other.ClosestPoint(transform.position);
                if ((own.ClosestPoint(point) - point).magnitude > 1e-4f) continue;
                touching.Add(other);
                var impact = new ProjectileImpactInfo { collider = other, estimatedPointOfImpact = point, estimatedImpactNormal = (transform.position - point).normalized };
                foreach (var behaviour in GetComponents<IProjectileImpactBehavior>()) behaviour.OnProjectileImpact(impact);
            }
        }
    }

    public class ProjectileGhostController : MonoBehaviour
    {
        public Transform authorityTransform;

        void FixedUpdate()
        {
            if (!authorityTransform)
            {
                Destroy(gameObject);
                return;
            }
            transform.localPosition = authorityTransform.position;
            transform.localRotation = authorityTransform.rotation;
        }
    }

    public class ProjectileDamage : MonoBehaviour
    {
        public float damage, force;
        public bool crit;
        public DamageColorIndex damageColorIndex;
        public DamageType damageType;
    }

    public class ProjectileSimple : MonoBehaviour
    {
        public float desiredForwardSpeed, lifetime = 5f;
        float age;

        void FixedUpdate()
        {
            transform.localPosition += transform.forward * (desiredForwardSpeed * Time.fixedDeltaTime);
            age += Time.fixedDeltaTime;
            if (age >= lifetime) Destroy(gameObject);
        }
    }

    public class ProjectileSingleTargetImpact : MonoBehaviour, IProjectileImpactBehavior
    {
        public GameObject impactEffect;
        public string hitSoundString, enemyHitSoundString;

        public void OnProjectileImpact(ProjectileImpactInfo impactInfo)
        {
            var hurtBox = impactInfo.collider.GetComponent<HurtBox>();
            if (!hurtBox) return;
            hurtBox.healthComponent.TakeDamage(ProjectileManager.Damage(gameObject, 1f, impactInfo.estimatedPointOfImpact));
            if (impactEffect) EffectManager.SimpleEffect(impactEffect, impactInfo.estimatedPointOfImpact, Quaternion.identity, true);
            Destroy(gameObject);
        }
    }

    public class ProjectileStickOnImpact : MonoBehaviour, IProjectileImpactBehavior
    {
        public ParticleSystem stickParticleSystem;
        public UnityEvent stickEvent = new UnityEvent();
        public bool stuck;

        public void OnProjectileImpact(ProjectileImpactInfo impactInfo)
        {
            if (stuck || impactInfo.collider.GetComponent<HurtBox>()) return;
            stuck = true;
            var simple = GetComponent<ProjectileSimple>();
            if (simple) simple.enabled = false;
            stickEvent.Invoke();
        }
    }

    // Hits each hurt box inside its hit box (the projectile's first child) once.
    public class ProjectileOverlapAttack : MonoBehaviour
    {
        public float damageCoefficient = 1f;
        public GameObject impactEffect;
        readonly List<HurtBox> hit = new List<HurtBox>();

        public void ResetOverlapAttack() => hit.Clear();

        void FixedUpdate()
        {
            var box = transform.GetChild(0);
            var owner = GetComponent<ProjectileController>().owner;
            foreach (var hurtBox in Resources.FindObjectsOfTypeAll<HurtBox>())
            {
                if (!hurtBox.gameObject.activeInHierarchy || hit.Contains(hurtBox) || (owner && hurtBox.transform.IsChildOf(owner.transform))) continue;
                var local = Quaternion.Inverse(box.rotation) * (hurtBox.collider.ClosestPoint(box.position) - box.position);
                var extent = box.lossyScale * 0.5f;
                if (System.Math.Abs(local.x) > extent.x || System.Math.Abs(local.y) > extent.y || System.Math.Abs(local.z) > extent.z) continue;
                hit.Add(hurtBox);
                hurtBox.healthComponent.TakeDamage(ProjectileManager.Damage(gameObject, damageCoefficient, hurtBox.transform.position));
                if (impactEffect) EffectManager.SimpleEffect(impactEffect, hurtBox.transform.position, Quaternion.identity, true);
            }
        }
    }

    public class ProjectileDotZone : MonoBehaviour
    {
        public float damageCoefficient;
    }

    // Flies out for a time that its charge sets, stops, then flies back to its owner and is gone there.
    public class BoomerangProjectile : MonoBehaviour
    {
        public enum BoomerangState { FlyOut, Transition, Return }

        public float travelSpeed, charge, transitionDuration = 0.1f;
        BoomerangState state;
        float stopwatch;

        public BoomerangState boomerangState
        {
            get => state;
            set
            {
                state = value;
                stopwatch = 0f;
                GetComponent<ProjectileOverlapAttack>()?.ResetOverlapAttack();
            }
        }

        void FixedUpdate()
        {
            stopwatch += Time.fixedDeltaTime;
            var step = travelSpeed * Time.fixedDeltaTime;
            if (state == BoomerangState.FlyOut)
            {
                transform.localPosition += transform.forward * step;
                if (stopwatch >= charge * 0.05f) boomerangState = BoomerangState.Transition;
            }
            else if (state == BoomerangState.Transition)
            {
                if (stopwatch >= transitionDuration) boomerangState = BoomerangState.Return;
            }
            else
            {
                var owner = GetComponent<ProjectileController>().owner;
                var toOwner = owner ? owner.transform.position - transform.position : Vector3.zero;
                if (toOwner.magnitude <= step) Destroy(gameObject);
                else transform.localPosition += toOwner.normalized * step;
            }
        }
    }
}

namespace RoR2.Orbs
{
    public class Orb
    {
        public Vector3 origin;
        public HurtBox target;
        public float duration;
        internal float age;

        protected float distanceToTarget => target ? Vector3.Distance(origin, target.transform.position) : 0f;
        public virtual void Begin() { }
        public virtual void OnArrival() { }
    }

    public class OrbManager : MonoBehaviour
    {
        static OrbManager current;
        readonly List<Orb> orbs = new List<Orb>();

        public static OrbManager instance
        {
            get
            {
                if (!current) current = new GameObject("OrbManager").AddComponent<OrbManager>();
                return current;
            }
        }

        public void AddOrb(Orb orb)
        {
            orb.Begin();
            orbs.Add(orb);
        }

        void FixedUpdate()
        {
            foreach (var orb in orbs.ToArray())
            {
                orb.age += Time.fixedDeltaTime;
                if (orb.age < orb.duration) continue;
                orbs.Remove(orb);
                orb.OnArrival();
            }
        }
    }

    public class OrbEffect : MonoBehaviour
    {
        public Vector3 startVelocity1, startVelocity2, endVelocity1, endVelocity2;
        public AnimationCurve movementCurve;
        public bool faceMovement, callArrivalIfTargetIsGone, startEffectCopiesRotation, endEffectCopiesRotation;
        public GameObject startEffect;
        public float startEffectScale, endEffectScale;
    }
}
