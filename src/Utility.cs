/*
 * Runs a short buff skill. On entry it spawns the sprint effect at the body's "ground" child,
 * gives a five-second timed speed buff on the server and plays a skin-dependent cast sound. The
 * authority returns to the main state when the attack-speed-scaled duration ends.
 */
using EntityStates;
using R2API.Networking;
using R2API.Networking.Interfaces;
using RoR2;
using RoR2.Projectile;
using UnityEngine;
using UnityEngine.Networking;

namespace Syribex
{
    internal class Utility : SyribexSkillState
    {
        private float baseDuration = 0.35f;
        private float duration;
        public override void OnEnter()
        {
            base.OnEnter();
            // For example, 0.35 / 1.4 = 0.25 s, so higher attack speed shortens the state.
            duration = baseDuration / attackSpeedStat;

            EffectManager.SimpleMuzzleFlash(Prefabs.sprintEffect, this.gameObject, "ground", false);
            if (NetworkServer.active)
            {
                base.characterBody.AddTimedBuff(Prefabs.speedBuff, 5f);
            }
            if (hasSkin)
                AkSoundEngine.PostEvent(Sounds.Play_Syribex_Skin_W_Cast, base.gameObject);
            else
                AkSoundEngine.PostEvent(Sounds.Play_Syribex_W_Cast, base.gameObject);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (fixedAge >= duration && isAuthority)
            {
                outer.SetNextStateToMain();
                return;
            }
        }
        public override void OnExit()
        {
            base.OnExit();
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.Skill;
        }
    }
}
