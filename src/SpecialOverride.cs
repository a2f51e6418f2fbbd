/*
 * Ends the special's waiting phase. On entry it calls behaviour.CallUltBack() and removes
 * MainPlugin.ultOverride from the special slot at Contextual priority, which is the condition
 * Special.FixedUpdate waits for. After 0.15 s the authority returns to the main state.
 */
using EntityStates;
using R2API.Networking;
using R2API.Networking.Interfaces;
using UnityEngine;
using UnityEngine.Networking;
using RoR2.Projectile;
using RoR2;
using RoR2.Orbs;

namespace Syribex
{
    internal class SpecialOverride : SyribexSkillState
    {
        private float duration = 0.15f;
        public override void OnEnter()
        {
            base.OnEnter();
            behaviour.CallUltBack();
            if (skillLocator && skillLocator.special)
            {
                skillLocator.special.UnsetSkillOverride(this.gameObject, MainPlugin.ultOverride, GenericSkill.SkillOverridePriority.Contextual);
            }
        }

        public override void OnExit()
        {
            base.OnExit();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (fixedAge >= duration && isAuthority)
            {
                outer.SetNextStateToMain();
            }
        }

    }
}
