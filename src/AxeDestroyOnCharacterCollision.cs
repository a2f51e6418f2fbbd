/*
 * Destroys the projectile when it hits a collider carrying a HurtBox; other surfaces leave it
 * intact.
 */
using RoR2;
using RoR2.Projectile;
using UnityEngine;

namespace Syribex
{
    class AxeDestroyOnCharacterCollision : MonoBehaviour, IProjectileImpactBehavior
    {
        public void OnProjectileImpact(ProjectileImpactInfo impactInfo)
        {
            if (impactInfo.collider.GetComponent<HurtBox>())
            {
                Destroy(gameObject);
            }
        }
    }
}
