/*
 * Adds a 0.2-second tail after Primary, then the authority returns the state machine to its main
 * state.
 */
using EntityStates;
using RoR2;

namespace Syribex
{
    internal class PrimaryEnd : BaseSkillState
    {
        private float duration = 0.2f;

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            //End skill here
            if (fixedAge >= duration && isAuthority)
            {
                outer.SetNextStateToMain();
            }
        }
    }
}
