/*
 * Links a boomerang projectile to its owner's AxeBehaviour and plays its flight and return sounds.
 * Start picks a flight sound based on returnID and starts it. FixedUpdate finds the owner through
 * the ProjectileController, registers the projectile with the owner's AxeBehaviour, and sets
 * calledBack when the boomerang turns to return. OnDisable stops the flight sound and plays the
 * return sound.
 */
using RoR2.Projectile;
using UnityEngine;

namespace Syribex
{
    class SyribexBoomerang : MonoBehaviour
    {
        public GameObject owner;
        public AxeBehaviour behaviour;
        public ProjectileController controller;
        public BoomerangProjectile boomer;

        public uint returnID = Sounds.Play_Syribex_R_Return;
        uint flightID;

        private void Start()
        {
            transform.localScale = Vector3.one;
            gameObject.GetComponent<ProjectileController>().ghost.transform.localScale = Vector3.one;
            boomer = GetComponent<BoomerangProjectile>();
            // The default returnID selects the default flight sound, and any other value picks the
            // skin variant. For this reason, returnID must be set before Start.
            if (returnID == Sounds.Play_Syribex_R_Return)
                flightID = AkSoundEngine.PostEvent(Sounds.Play_Syribex_R_Mis, gameObject);
            else flightID = AkSoundEngine.PostEvent(Sounds.Play_Syribex_Skin_R_Mis, gameObject);
        }
        private void FixedUpdate()
        {
            // The owner lookup repeats on every step until the controller reports an owner.
            if (!owner)
            {
                controller = GetComponent<ProjectileController>();

                if (controller && controller.owner)
                {
                    owner = controller.owner;
                    if (owner)
                    {
                        behaviour = owner.GetComponent<AxeBehaviour>();
                        if (behaviour)
                        {
                            behaviour.ultProjectile = gameObject;
                        }
                    }
                }
            }
            // Copies a natural return into calledBack, the same flag CallUltBack sets for a forced
            // return.
            if (boomer && boomer.boomerangState == BoomerangProjectile.BoomerangState.Return && behaviour && !behaviour.calledBack)
            {
                behaviour.calledBack = true;
            }
        }

        private void OnDisable()
        {
            // The ID saved in Start stops only this projectile's flight sound.
            AkSoundEngine.StopPlayingID(flightID);
            AkSoundEngine.PostEvent(returnID, gameObject);
        }
    }
}
