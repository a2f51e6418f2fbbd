/*
 * Checks the survivor on the shared host: content registration, skins, the Spinning Axe stacks,
 * each skill and the Return recall, crits, and skin 11's sounds. Each test spawns bodies through
 * the base class, starts skills with ExecuteIfReady, advances time with Time.Step, and reads back
 * buffs, projectiles, recorded hits, animator states and posted sound events. The expected damages
 * are multiples of a damage of 12: 15.6 is 130%, 29.4 is 245%, 38.4 is 320% and 132 is 1100%.
 */
using System.Linq;
using EntityStates;
using R2API;
using RoR2;
using RoR2.Projectile;
using Rewired.ComponentControls.Effects;
using UnityEngine;
using Xunit;

namespace Syribex.Tests
{
    public class JobTests : HostTest
    {
        /// <summary>
        /// Model children, one per skin index from 0 to 11; applying a skin should leave only its
        /// own child active.
        /// </summary>
        static readonly string[] SkinChildren = { "base", "skin01", "skin02", "skin03", "skin04", "skin05", "skin06", "skin07", "skin08", "skin09", "skin10", "skin11" };

        /// <summary>
        /// Assert.Single makes sure exactly one survivor, body and master are registered, not just
        /// at least one.
        /// </summary>
        [Fact]
        public void LoadingRegistersTheSurvivorItsSkillsSkinsMasterBuffsAndHook()
        {
            var survivor = Assert.Single(ContentAddition.survivorDefs);
            var body = survivor.bodyPrefab;
            Assert.Equal("SyribexBody", body.name);
            Assert.Same(body, Assert.Single(ContentAddition.bodyPrefabs));
            Assert.Equal("Syribex", Language.GetString(survivor.cachedName));

            var slots = body.GetComponent<SkillLocator>();
            Assert.Equal(4, body.GetComponents<GenericSkill>().Length);
            Assert.Equal(new[] { "Wicked Blades", "Stand Aside", "Blood Rush", "Whirling Death" },
                new[] { slots.primary, slots.secondary, slots.utility, slots.special }.Select(s => Language.GetString(s.skillDef.skillNameToken)));
            Assert.Equal("Return", Language.GetString(MainPlugin.ultOverride.skillNameToken));
            Assert.Contains(MainPlugin.ultOverride, ContentAddition.skillDefs);

            var skins = body.GetComponent<ModelLocator>().modelTransform.GetComponent<ModelSkinController>().skins;
            // Twelve tokens: the default at index 0, then SKIN01 to SKIN11 with the number padded
            // to two digits.
            Assert.Equal(new[] { "DRAVENBODY_DEFAULT_SKIN_NAME" }.Concat(Enumerable.Range(1, 11).Select(i => $"DRAVENBODY_SKIN{i:00}_NAME")), skins.Select(s => s.nameToken));
            Assert.Equal("High Noon", Language.GetString(skins[11].nameToken));

            Assert.Same(body, Assert.Single(ContentAddition.masterPrefabs).GetComponent<CharacterMaster>().bodyPrefab);
            Assert.Contains(Prefabs.axeBuff, ContentAddition.buffDefs);
            Assert.Contains(Prefabs.speedBuff, ContentAddition.buffDefs);
            // Passes if any handler on the HealthComponent hook list is declared in the type Hook.
            Assert.Contains(On.RoR2.HealthComponent.hooks.GetInvocationList(), h => h.Method.DeclaringType == typeof(Hook));
        }

        [Fact]
        public void EachSkinShowsItsOwnPartAndSkin10SwapsItsTextures()
        {
            var body = SpawnSyribex();
            var model = body.modelLocator.modelTransform;
            var skins = model.GetComponent<ModelSkinController>();

            body.skinIndex = 3;
            skins.ApplySkin(3);
            Assert.Equal(new[] { "skin03" }, SkinChildren.Where(n => model.Find(n).gameObject.activeSelf));
            // The prefab's children all stay active, so applying a skin changes only the spawned
            // instance.
            Assert.All(SkinChildren, n => Assert.True(MainPlugin.characterPrefab.GetComponent<ModelLocator>().modelTransform.Find(n).gameObject.activeSelf));

            body.skinIndex = 10;
            skins.ApplySkin(10);
            var swap = model.Find("skin10").GetComponent<SkinTextureSwapBehaviour>();
            Assert.True(swap.gameObject.activeInHierarchy);
            // Each 0.2 s step should move the swap to the next texture in its list.
            Time.Step(0.2f);
            Assert.Equal("skin39_d_1", swap.mat.mainTexture.name);
            Time.Step(0.2f);
            Assert.Equal("skin39_d_2", swap.mat.mainTexture.name);
        }

        [Fact]
        public void SpinningAxeGivesAStackEvery8SecondsUpToTwo()
        {
            var body = SpawnSyribex();
            var animator = body.modelLocator.modelTransform.GetComponent<Animator>();

            // At 7.9 s there are no stacks yet; the extra 0.1 s reaches 8 s and grants the first
            // stack, which goes to the right hand.
            Time.Step(7.9f);
            Assert.Equal(0, body.GetBuffCount(Prefabs.axeBuff));
            Time.Step(0.1f);
            Assert.Equal(1, body.GetBuffCount(Prefabs.axeBuff));
            Assert.True(animator.GetBool("rightCatch"));
            Assert.True(animator.GetBool("rightSpin"));
            Assert.False(animator.GetBool("leftCatch"));
            Assert.Single(PlayingIds(body.gameObject, Sounds.Play_Syribex_Spin_Cast));

            // At 16 s the second stack goes to the left hand. At 24 s the count stays at 2 and no
            // third spin sound is posted.
            Time.Step(8f);
            Assert.Equal(2, body.GetBuffCount(Prefabs.axeBuff));
            Assert.True(animator.GetBool("leftCatch"));
            Assert.True(animator.GetBool("leftSpin"));

            Time.Step(8f);
            Assert.Equal(2, body.GetBuffCount(Prefabs.axeBuff));
            Assert.Equal(2, PlayingIds(body.gameObject, Sounds.Play_Syribex_Spin_Cast).Count());
        }

        [Fact]
        public void WickedBladesThrowsTheSkinsAxeFor130PercentOr245WithASpinningAxe()
        {
            var body = SpawnSyribex();
            var weapon = EntityStateMachine.FindByCustomName(body.gameObject, "Weapon");
            // True means the skill was ready and its state started; the axe is fired by 0.25 s.
            Assert.True(body.GetComponent<SkillLocator>().primary.ExecuteIfReady());
            Time.Step(0.25f);
            var axe = Assert.Single(FiredBy(body));
            // The projectile name is built from the skin child name: "base" for skin 0 and
            // "skin05" for skin 5. A plain throw ends in "ProjectileSingle", an empowered one in
            // "Projectile".
            Assert.Equal("SyribexBaseProjectileSingle(Clone)", axe.name);
            Assert.Equal(15.6f, axe.GetComponent<ProjectileDamage>().damage, 3);
            Assert.Equal(DamageType.Generic, axe.GetComponent<ProjectileDamage>().damageType);
            Assert.Single(PlayingIds(body.gameObject, Sounds.Play_Syribex_Auto_Cast));
            var animator = body.modelLocator.modelTransform.GetComponent<Animator>();
            var gesture = animator.GetCurrentAnimatorStateInfo(animator.GetLayerIndex("Gesture, Override"));
            Assert.True(gesture.IsName("right") || gesture.IsName("left"));
            // At 0.8 s after the cast the Weapon machine is in PrimaryEnd, and at 1.05 s it is
            // back in Idle.
            Time.Step(0.55f);
            Assert.IsType<PrimaryEnd>(weapon.state);
            Time.Step(0.25f);
            Assert.IsType<Idle>(weapon.state);

            var empowered = SpawnSyribex();
            empowered.AddBuff(Prefabs.axeBuff);
            empowered.GetComponent<SkillLocator>().primary.ExecuteIfReady();
            Time.Step(0.25f);
            axe = Assert.Single(FiredBy(empowered));
            Assert.Equal("SyribexbaseProjectile(Clone)", axe.name);
            Assert.Equal(29.4f, axe.GetComponent<ProjectileDamage>().damage, 3);
            Assert.Equal(DamageType.BypassOneShotProtection, axe.GetComponent<ProjectileDamage>().damageType);
            // The empowered throw uses up the stack it was given.
            Assert.Equal(0, empowered.GetBuffCount(Prefabs.axeBuff));

            var skinned = SpawnSyribex(5);
            skinned.GetComponent<SkillLocator>().primary.ExecuteIfReady();
            Time.Step(0.25f);
            Assert.Equal("Syribexskin05ProjectileSingle(Clone)", Assert.Single(FiredBy(skinned)).name);
        }

        [Fact]
        public void AnEmpoweredAxeThatHitsComesBackAndIsCaughtAPlainOneSticks()
        {
            // The enemy is 10 ahead of the thrower. By 0.4 s the empowered axe has hit it, leaving
            // 110 − 29.4 = 80.6 health and no knockback, and the axe is no longer live.
            var body = SpawnSyribex();
            var enemy = SpawnEnemy(10f);
            var health = enemy.GetComponent<HealthComponent>();
            body.AddBuff(Prefabs.axeBuff);
            body.GetComponent<SkillLocator>().primary.ExecuteIfReady();
            Time.Step(0.4f);
            Assert.Equal(110f - 29.4f, health.health, 3);
            Assert.Equal(0f, enemy.GetComponent<Rigidbody>().velocity.magnitude);
            Assert.Empty(FiredBy(body));
            Assert.Equal(0, body.GetBuffCount(Prefabs.axeBuff));
            // At 0.7 s the returned axe is caught: the stack comes back, the catch sound plays
            // once, and the catch effect sits 0.8 below the body's position.
            Time.Step(0.3f);
            Assert.Equal(1, body.GetBuffCount(Prefabs.axeBuff));
            Assert.Single(PlayingIds(body.gameObject, Sounds.Play_Syribex_Catch));
            var below = body.transform.position - new Vector3(0f, 0.8f, 0f);
            Assert.Contains(Resources.FindObjectsOfTypeAll<EffectComponent>(), e => e.name == "SyribexCatchEffect(Clone)" && e.gameObject.activeInHierarchy && Vector3.Distance(e.transform.position, below) < 1e-4f);

            // A plain throw into a 10 × 10 × 1 box 5 ahead should stick. Its ghost's first child
            // loses RotateAroundAxis, so the axe stops spinning, and its z holds for another 0.2
            // s.
            var thrower = SpawnSyribex();
            var wall = new GameObject("Wall");
            spawned.Add(wall);
            wall.transform.position = lane + new Vector3(0f, 0f, 5f);
            wall.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 1f);
            thrower.GetComponent<SkillLocator>().primary.ExecuteIfReady();
            Time.Step(0.4f);
            var axe = Assert.Single(FiredBy(thrower));
            var stuckAt = axe.transform.position;
            Assert.True(axe.GetComponent<ProjectileStickOnImpact>().stuck);
            Assert.Null(axe.GetComponent<ProjectileController>().ghost.transform.GetChild(0).GetComponent<RotateAroundAxis>());
            Time.Step(0.2f);
            Assert.Equal(stuckAt.z, axe.transform.position.z);
        }

        [Fact]
        public void StandAsideGivesBloodRushAndASlowingAxeThatKnocksAside()
        {
            // Within 0.1 s Stand Aside grants the speed buff. By 0.6 s its axe has hit the enemy 8
            // ahead once for 38.4, slowing it and pushing it at speed 15 along +z, away from the
            // thrower.
            var body = SpawnSyribex();
            var enemy = SpawnEnemy(8f);
            var hits = RecordHits(enemy);
            Assert.True(body.GetComponent<SkillLocator>().secondary.ExecuteIfReady());
            Time.Step(0.1f);
            Assert.True(body.HasBuff(Prefabs.speedBuff));
            Assert.Single(PlayingIds(body.gameObject, Sounds.Play_Syribex_E_Cast));

            Time.Step(0.5f);
            var hit = Assert.Single(hits);
            Assert.Equal(38.4f, hit.damage, 3);
            Assert.Equal(DamageType.SlowOnHit, hit.damageType);
            var velocity = enemy.GetComponent<Rigidbody>().velocity;
            Assert.Equal(15f, velocity.magnitude, 3);
            Assert.True(velocity.z > 0f);

            // By 5.6 s after the cast the speed buff has run out.
            Time.Step(5f);
            Assert.False(body.HasBuff(Prefabs.speedBuff));
        }

        [Fact]
        public void BloodRushRaisesAttackAndMoveSpeedFor5Seconds()
        {
            // Blood Rush raises attack speed from 1 to 1.25 (+25%) and move speed from 7 to 11.55
            // (7 × 1.65). The sprint effect is parented under the model's "ground" child. Both
            // speeds are back to base 5 s later.
            var body = SpawnSyribex();
            Assert.True(body.GetComponent<SkillLocator>().utility.ExecuteIfReady());
            Time.Step(0.05f);
            var ground = body.modelLocator.modelTransform.GetComponent<ChildLocator>().FindChild("ground");
            Assert.Equal("SyribexSprintEffect(Clone)", Assert.Single(ground.GetComponentsInChildren<EffectComponent>()).name);
            Assert.Equal(1.25f, body.attackSpeed, 4);
            Assert.Equal(11.55f, body.moveSpeed, 4);
            Assert.Single(PlayingIds(body.gameObject, Sounds.Play_Syribex_W_Cast));

            Time.Step(5f);
            Assert.Equal(1f, body.attackSpeed, 4);
            Assert.Equal(7f, body.moveSpeed, 4);

            // Over the same 0.5 s step the timer moves 1.5 with Blood Rush and 0.5 without, so
            // Blood Rush accounts for a further 1.0.
            Assert.Equal(1.5f, SpinningAxeTimeAfterAPlainHit(bloodRush: true), 4);
            Assert.Equal(0.5f, SpinningAxeTimeAfterAPlainHit(bloodRush: false), 4);
        }

        // How far a plain Wicked Blades hit, thrown 0.5 s before, has moved the Spinning Axe timer.
        float SpinningAxeTimeAfterAPlainHit(bool bloodRush)
        {
            var body = SpawnSyribex();
            var hits = RecordHits(SpawnEnemy(10f));
            var timer = body.GetComponent<AxeBehaviour>();
            // The buff is added before the throw so that the hit lands while it is active.
            if (bloodRush) body.AddTimedBuff(Prefabs.speedBuff, 5f);
            var before = timer.stopwatch;
            body.GetComponent<SkillLocator>().primary.ExecuteIfReady();
            Time.Step(0.5f);
            Assert.Single(hits);
            return timer.stopwatch - before;
        }

        [Fact]
        public void WhirlingDeathThrowsABoomerangThatReturnRecalls()
        {
            // The cast swaps the special to the Return override. By 0.35 s the boomerang is live
            // with a ghost, stored as ultProjectile, has hit the enemy 10 ahead for 132, and has
            // posted its flight sound.
            var body = SpawnSyribex();
            var enemy = SpawnEnemy(10f);
            var hits = RecordHits(enemy);
            var special = body.GetComponent<SkillLocator>().special;
            Assert.True(special.ExecuteIfReady());
            Time.Step(0.1f);
            Assert.Same(MainPlugin.ultOverride, special.skillDef);
            Assert.Single(PlayingIds(body.gameObject, Sounds.Play_Syribex_R_Cast));

            Time.Step(0.25f);
            var boomerang = Assert.Single(FiredBy(body));
            Assert.True(boomerang.GetComponent<ProjectileController>().ghost);
            Assert.Same(boomerang, body.GetComponent<AxeBehaviour>().ultProjectile);
            Assert.Equal(132f, Assert.Single(hits).damage, 3);
            var flight = Assert.Single(PlayingIds(boomerang, Sounds.Play_Syribex_R_Mis));

            // Casting Return sets the boomerang to its Return state, restores the base special and
            // leaves the Slide machine in Idle.
            Assert.True(special.ExecuteIfReady());
            Time.Step(0.05f);
            Assert.Equal(BoomerangProjectile.BoomerangState.Return, boomerang.GetComponent<BoomerangProjectile>().boomerangState);
            Assert.Same(special.baseSkill, special.skillDef);
            Assert.IsType<Idle>(EntityStateMachine.FindByCustomName(body.gameObject, "Slide").state);

            // A second later the boomerang is destroyed, so the Unity object tests false. Its
            // flight sound has stopped, its return sound was posted once, and the way back hit the
            // enemy again, for two hits in all.
            Time.Step(1f);
            Assert.False(boomerang);
            Assert.DoesNotContain(flight, AkSoundEngine.playing);
            Assert.Single(PlayingIds(boomerang, Sounds.Play_Syribex_R_Return));
            Assert.Equal(2, hits.Count);

            // With no enemy near, the boomerang has no BoxCollider. It destroys itself within 2 s
            // and sets calledBack.
            var alone = SpawnSyribex(1);
            alone.GetComponent<SkillLocator>().special.ExecuteIfReady();
            Time.Step(0.4f);
            boomerang = Assert.Single(FiredBy(alone));
            Assert.False(boomerang.GetComponent<BoxCollider>());
            Time.Step(2f);
            Assert.False(boomerang);
            Assert.True(alone.GetComponent<AxeBehaviour>().calledBack);
        }

        [Fact]
        public void ACriticalThrowBypassesOneShotProtectionAndPlaysTheFullBodyAnimation()
        {
            // A crit of 100 makes the throw crit, which gives it the same damage type as an
            // empowered throw and plays a crit animation on the FullBody layer.
            var body = SpawnSyribex();
            body.baseCrit = 100f;
            body.RecalculateStats();
            body.GetComponent<SkillLocator>().primary.ExecuteIfReady();
            Time.Step(0.25f);
            var axe = Assert.Single(FiredBy(body));
            Assert.True(axe.GetComponent<ProjectileDamage>().crit);
            Assert.Equal(DamageType.BypassOneShotProtection, axe.GetComponent<ProjectileDamage>().damageType);
            var animator = body.modelLocator.modelTransform.GetComponent<Animator>();
            var fullBody = animator.GetCurrentAnimatorStateInfo(animator.GetLayerIndex("FullBody, Override"));
            Assert.True(fullBody.IsName("rightcrit") || fullBody.IsName("leftcrit"));
        }

        [Fact]
        public void ACaughtAxeNeverRaisesTheStacksPastTwo()
        {
            var body = SpawnSyribex();
            SpawnEnemy(10f);
            body.AddBuff(Prefabs.axeBuff);
            body.GetComponent<SkillLocator>().primary.ExecuteIfReady();
            Time.Step(0.4f);
            body.AddBuff(Prefabs.axeBuff);
            body.AddBuff(Prefabs.axeBuff);
            Time.Step(0.3f);
            Assert.Equal(2, body.GetBuffCount(Prefabs.axeBuff));
            Assert.Single(PlayingIds(body.gameObject, Sounds.Play_Syribex_Catch));
        }

        [Fact]
        public void Skin11PlaysItsOwnSounds()
        {
            // Total time is 0.8 + 0.3 + 8 = 9.1 s, past the first Spinning Axe stack at 8 s and
            // long enough for the boomerang to come back.
            var body = SpawnSyribex(11);
            var slots = body.GetComponent<SkillLocator>();
            slots.secondary.ExecuteIfReady();
            slots.utility.ExecuteIfReady();
            Time.Step(0.8f);
            Assert.True(slots.special.ExecuteIfReady());
            Time.Step(0.3f);
            // The predicate picks the one projectile with a BoomerangProjectile, skipping this
            // body's other live projectiles.
            var boomerang = Assert.Single(FiredBy(body), p => p.GetComponent<BoomerangProjectile>());
            Assert.Single(PlayingIds(boomerang, Sounds.Play_Syribex_Skin_R_Mis));
            Time.Step(8f);
            foreach (var sound in new[] { Sounds.Play_Syribex_Skin_E_Cast, Sounds.Play_Syribex_Skin_W_Cast, Sounds.Play_Syribex_Skin_R_Cast, Sounds.Play_Syribex_Skin_Spin_Cast })
                Assert.Single(PlayingIds(body.gameObject, sound));
            Assert.Single(PlayingIds(boomerang, Sounds.Play_Syribex_Skin_R_Return));
            // An object array, so Contains compares the boxed event ids with Equals, the same way
            // PlayingIds does.
            var plain = new object[] { Sounds.Play_Syribex_E_Cast, Sounds.Play_Syribex_W_Cast, Sounds.Play_Syribex_R_Cast, Sounds.Play_Syribex_Spin_Cast, Sounds.Play_Syribex_R_Mis, Sounds.Play_Syribex_R_Return };
            Assert.DoesNotContain(AkSoundEngine.posted, p => (p.gameObject == body.gameObject || p.gameObject == boomerang) && plain.Contains(p.eventId));
        }
    }
}
