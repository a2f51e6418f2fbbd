/*
 * Base for Syribex skills: it caches AxeBehaviour on entry and gives live checks for the
 * spinning-axe buff and skin index 11, both false without a body.
 */
using EntityStates;
using RoR2;

namespace Syribex
{
    internal class SyribexSkillState : BaseSkillState
    {
        public AxeBehaviour behaviour;

        public bool hasAxeBuff
        {
            get
            {
                return characterBody ? characterBody.HasBuff(Prefabs.axeBuff) : false;
            }
        }

        public bool hasSkin
        {
            get
            {
                return characterBody ? characterBody.skinIndex == 11u : false;
            }
        }

        public override void OnEnter()
        {
            base.OnEnter();
            behaviour = base.GetComponent<AxeBehaviour>();
        }
    }
}
