/*
 * Stops a projectile ghost's spin once the real projectile sticks. Start finds the
 * ProjectileStickOnImpact on the ghost's authority object and subscribes Stick to its stick event.
 */
using Rewired.ComponentControls.Effects;
using RoR2.Projectile;
using UnityEngine;
using UnityEngine.Events;

namespace Syribex
{
    class AxeStickEvent : MonoBehaviour
    {
        ProjectileGhostController ghostController;
        void Start()
        {
            ghostController = GetComponent<ProjectileGhostController>();
            if (ghostController && ghostController.authorityTransform)
            {
                var axeProjectileStick = ghostController.authorityTransform.GetComponent<ProjectileStickOnImpact>();
                if (axeProjectileStick)
                {
                    axeProjectileStick.stickEvent.AddListener(Stick);
                }
            }
        }

        void Stick()
        {
            // The spinning part is taken to be the first child. Removing its RotateAroundAxis
            // leaves it at its current rotation.
            Destroy(transform.GetChild(0).GetComponent<RotateAroundAxis>());
        }
    }
}
