/*
 * Tracks a character's held axes as stacks of an axe buff, which this code caps at two. While
 * fewer than two are held, FixedUpdate counts time and grants a stack every minAxeTime seconds.
 * Axes that fly back from a hit arrive through Catch, which the orb code calls. SetTrigger and
 * SetSpinBooleans drive the model animator's catch triggers and spin flags. CallUltBack forces the
 * linked boomerang projectile into its return state.
 */
using Rewired.ComponentControls.Effects;
using RoR2;
using RoR2.Projectile;
using UnityEngine;
using UnityEngine.Networking;

namespace Syribex
{
    class AxeBehaviour : MonoBehaviour
    {
        public float minAxeTime = 8;
        public GameObject ultProjectile;
        private Animator animator;
        public bool left;
        public bool right;
        public bool firedL;
        /// <summary>
        /// Seconds counted toward the next free axe; Hook adds a whole second per qualifying hit
        /// while the speed buff is active.
        /// </summary>
        public float stopwatch;
        private CharacterBody body;
        public bool calledBack;

        public int skinIndex => body ? (int) body.skinIndex : 0;

        private uint catchID
        {
            get
            {
                // Skin index 11 picks the alternate sound; any other index, or no body (index 0),
                // uses the default.
                if (skinIndex == 11) return Sounds.Play_Syribex_Skin_Catch;
                else return Sounds.Play_Syribex_Catch;
            }

        }

        private uint spinID
        {
            get
            {
                if (skinIndex == 11) return Sounds.Play_Syribex_Skin_Spin_Cast;
                else return Sounds.Play_Syribex_Spin_Cast;
            }
        }
        /// <summary>
        /// Reads 0 without a body, so the timer in FixedUpdate keeps running.
        /// </summary>
        private int buffCount => body ? body.GetBuffCount(Prefabs.axeBuff) : 0;

        public void CallUltBack()
        {
            calledBack = true;
            // If no ultimate projectile has registered itself yet, only the flag is set.
            if (ultProjectile)
            {
                var boomer = ultProjectile.GetComponent<BoomerangProjectile>();
                boomer.boomerangState = BoomerangProjectile.BoomerangState.Return;
            }
        }
        public void Catch()
        {
            AkSoundEngine.PostEvent(catchID, gameObject);
            // The effect is placed 0.8 units below the transform position.
            if (skinIndex == 11) EffectManager.SimpleEffect(Prefabs.catchEffectSkin, new Vector3(transform.position.x, transform.position.y - 0.8f, transform.position.z), Quaternion.identity, false);
            else EffectManager.SimpleEffect(Prefabs.catchEffect, new Vector3(transform.position.x, transform.position.y - 0.8f, transform.position.z), Quaternion.identity, false);

            SetTrigger();

        }

        public void SetTrigger()
        {
            if (animator)
            {
                // The right hand fills first. Once right is set, each later call with two stacks
                // fires leftCatch again. Neither flag is cleared in this class.
                if (!right)
                {
                    right = true;
                    animator.SetTrigger("rightCatch");
                }
                else if (buffCount > 1)
                {
                    left = true;
                    animator.SetTrigger("leftCatch");
                }
            }
        }

        private void OnEnable()
        {
            // Body and animator are cached on enable; without an animator the trigger and spin
            // methods do nothing.
            body = GetComponent<CharacterBody>();
            if (body && body.modelLocator && body.modelLocator.modelTransform)
            {
                animator = body.modelLocator.modelTransform.GetComponent<Animator>();
            }
        }
        private void FixedUpdate()
        {
            if (buffCount < 2)
            {
                stopwatch += Time.fixedDeltaTime;
                // Example: at a fixed step of 0.02 s, the default 8 s takes 400 steps.
                if (stopwatch >= minAxeTime && body)
                {
                    stopwatch = 0;
                    AkSoundEngine.PostEvent(spinID, gameObject);
                    // Only the server adds the buff; the sound and animation trigger run on every
                    // instance that reaches this point.
                    if (NetworkServer.active)
                    {
                        body.AddBuff(Prefabs.axeBuff);
                    }
                    SetTrigger();

                }
            }
            else
            {
                // The timer stays at zero while two stacks are held, so spending an axe starts a
                // full wait.
                stopwatch = 0;
            }
            // Spin flags are pushed to the animator on every physics step, whatever happened
            // above.
            SetSpinBooleans();
        }

        private void SetSpinBooleans()
        {
            if (animator)
            {
                animator.SetBool("rightSpin", right);
                animator.SetBool("leftSpin", left);
            }
        }
    }
}
