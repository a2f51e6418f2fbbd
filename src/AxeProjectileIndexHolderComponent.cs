/*
 * Tags a projectile with an axe index: Hook reads -1 as no returning axe and 0 to 11 as orb
 * variants.
 */
using UnityEngine;

namespace Syribex
{
    class AxeProjectileIndexHolderComponent : MonoBehaviour
    {
        public int axeIndex = -1;
    }
}
