/*
 * Base class for the tests, which share one host. The static constructor turns on server mode and
 * loads the plug-in once per process. Each test then spawns bodies through Spawn and drives time
 * with Time.Step. Dispose undoes every hook that RecordHits added, destroys all live projectiles
 * and spawned objects, and steps time once so they are gone before the next test. The lane counter
 * and the clock are shared, so the assembly attribute below runs the tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RoR2;
using RoR2.Projectile;
using Syribex;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Syribex.Tests
{
    // Plays the rest of the host: BepInEx loads the plug-in once per process, the game hosts a
    // single-player run, spawns bodies and steps time. Each test's objects are gone after it.
    public abstract class HostTest : IDisposable
    {
        /// <summary>
        /// Every object made through Spawn, to be destroyed in Dispose; tests add objects they
        /// build by hand, such as a wall, so those go too.
        /// </summary>
        protected readonly List<GameObject> spawned = new List<GameObject>();
        /// <summary>
        /// Static and never reset, so lanes keep growing across tests: the first thrower stands at
        /// x = 25, the second at x = 50.
        /// </summary>
        static int lanes;
        // Each thrower gets a lane of its own, far from the others' throws.
        protected Vector3 lane;

        /// <summary>
        /// Runs once before the first test. Server mode is set first, then the plug-in component is
        /// added, then a zero-length step.
        /// </summary>
        static HostTest()
        {
            NetworkServer.active = true;
            new GameObject("BepInEx_Manager").AddComponent<MainPlugin>();
            Time.Step(0f);
        }

        protected GameObject Spawn(GameObject prefab, Vector3 position)
        {
            var go = Object.Instantiate(prefab, position, Quaternion.identity);
            spawned.Add(go);
            return go;
        }

        protected CharacterBody SpawnSyribex(uint skin = 0)
        {
            // The third call in a process puts lane at (75, 0, 0). Since lane is per instance,
            // SpawnEnemy uses the lane of the latest thrower in the same test.
            lane = new Vector3(25f * ++lanes, 0f, 0f);
            var body = Spawn(MainPlugin.characterPrefab, lane).GetComponent<CharacterBody>();
            body.skinIndex = skin;
            // Zero crit keeps throws from critting by chance, because the damage and damage-type
            // checks expect plain hits.
            body.baseCrit = 0f;
            body.RecalculateStats();
            return body;
        }

        protected CharacterBody SpawnEnemy(float distance) =>
            Spawn(LegacyResourcesAPI.Load<GameObject>("Prefabs/CharacterBodies/CommandoBody"), lane + new Vector3(0f, 0f, distance)).GetComponent<CharacterBody>();

        /// <summary>
        /// FindObjectsOfTypeAll also returns inactive objects, so only projectiles active in the
        /// hierarchy are kept.
        /// </summary>
        protected static IEnumerable<GameObject> FiredBy(CharacterBody body) =>
            Resources.FindObjectsOfTypeAll<ProjectileController>().Where(p => p.owner == body.gameObject && p.gameObject.activeInHierarchy).Select(p => p.gameObject);

        /// <summary>
        /// One id per post of that event on that object, so the count tells how many times the
        /// event was posted.
        /// </summary>
        protected static IEnumerable<uint> PlayingIds(GameObject obj, uint eventId) =>
            AkSoundEngine.posted.Where(p => p.gameObject == obj && Equals(p.eventId, eventId)).Select(p => p.playingId);

        // Records each hit that a body takes, through the game's own TakeDamage hook.
        protected List<DamageInfo> RecordHits(CharacterBody victim)
        {
            var hits = new List<DamageInfo>();
            On.RoR2.HealthComponent.hook_TakeDamage hook = (orig, self, info) =>
            {
                if (self == victim.GetComponent<HealthComponent>()) hits.Add(info);
                // The original runs after recording, so the hit still deals its damage.
                orig(self, info);
            };
            On.RoR2.HealthComponent.TakeDamage += hook;
            undo += () => On.RoR2.HealthComponent.TakeDamage -= hook;
            return hits;
        }

        /// <summary>
        /// Starts as a no-op so Dispose can call it in tests that never record hits.
        /// </summary>
        Action undo = () => { };

        public void Dispose()
        {
            undo();
            foreach (var p in Resources.FindObjectsOfTypeAll<ProjectileController>().Where(p => p.gameObject.activeInHierarchy)) Object.Destroy(p.gameObject);
            foreach (var go in spawned) Object.Destroy(go);
            Time.Step(0f);
        }
    }
}
