/*
 * An orb that carries an axe from a struck target back to the thrower. Begin sets the travel time
 * from distance and speed and spawns the visual effect. OnArrival grants an axe stack on the
 * server and plays the catch feedback on the thrower.
 */
using RoR2;
using RoR2.Orbs;
using UnityEngine;
using UnityEngine.Networking;

namespace Syribex
{
    class AxeOrb : Orb
    {
        public float speed = 65f;
        public GameObject orbPrefab;

        public override void Begin()
        {
            // Example: 32.5 units at the default 65 units per second gives a 0.5 s flight.
            base.duration = distanceToTarget / speed;

            var effectData = new EffectData
            {
                origin = origin,
                genericFloat = duration
            };
            effectData.SetHurtBoxReference(target);
            EffectManager.SpawnEffect(orbPrefab, effectData, true);
        }

        public override void OnArrival()
        {
            if (target && target.healthComponent && target.healthComponent.body)
            {
                var count = target.healthComponent.body.GetBuffCount(Prefabs.axeBuff);
                // Stacks stop at two, but Catch below still runs when the thrower is already full.
                if(count < 2 && NetworkServer.active)
                {
                    target.healthComponent.body.AddBuff(Prefabs.axeBuff);
                }

                var behaviour = target.healthComponent.body.GetComponent<AxeBehaviour>();
                if (behaviour)
                {
                    behaviour.Catch();
                }
            }
        }
    }
}
