// Stand-in for the game's entity states and the state machines that run them on a body.
using System;
using System.Linq;
using EntityStates;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;

namespace EntityStates
{
    public enum InterruptPriority { Any, Skill, PrioritySkill, Pain, Stun, Frozen, Vehicle, Death }

    public struct SerializableEntityStateType
    {
        public Type stateType;
        public SerializableEntityStateType(Type stateType) { this.stateType = stateType; }
    }

    public class EntityState
    {
        public EntityStateMachine outer;
        public float fixedAge;

        public GameObject gameObject => outer.gameObject;
        public Transform transform => outer.transform;
        // The host runs a single-player game: its server has authority over every body.
        public bool isAuthority => NetworkServer.active;
        public CharacterBody characterBody => GetComponent<CharacterBody>();
        public SkillLocator skillLocator => GetComponent<SkillLocator>();
        public float attackSpeedStat => characterBody ? characterBody.attackSpeed : 1f;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public virtual void OnEnter() { }
        public virtual void OnExit() { }
        public virtual void FixedUpdate() => fixedAge += Time.fixedDeltaTime;
        public virtual InterruptPriority GetMinimumInterruptPriority() => InterruptPriority.Any;

        protected Animator GetModelAnimator()
        {
            var locator = GetComponent<ModelLocator>();
            return locator && locator.modelTransform ? locator.modelTransform.GetComponent<Animator>() : null;
        }

        protected void PlayAnimation(string layerName, string animationStateName, string playbackRateParam, float duration)
        {
            var animator = GetModelAnimator();
            if (animator) animator.Play(animationStateName, animator.GetLayerIndex(layerName));
        }

        protected Ray GetAimRay()
        {
            var bank = GetComponent<InputBankTest>();
            return bank ? bank.GetAimRay() : new Ray(transform.position, transform.forward);
        }

        protected bool RollCrit() => characterBody && Util.CheckRoll(characterBody.crit);
    }

    public class BaseSkillState : EntityState { }
    public class GenericCharacterMain : EntityState { }
    public class Idle : EntityState { }
}

namespace EntityStates.Commando
{
    public class DeathState : EntityState { }
}

namespace RoR2
{
    public static class EntityStateCatalog
    {
        public static EntityState InstantiateState(SerializableEntityStateType type) => (EntityState)Activator.CreateInstance(type.stateType);
    }

    public class EntityStateMachine : MonoBehaviour
    {
        public string customName;
        public SerializableEntityStateType initialStateType, mainStateType;
        public EntityState state;
        EntityState nextState;

        public static EntityStateMachine FindByCustomName(GameObject obj, string customName) =>
            obj.GetComponents<EntityStateMachine>().FirstOrDefault(m => m.customName == customName);

        void Awake() => SetState(EntityStateCatalog.InstantiateState(initialStateType));

        public void SetNextState(EntityState newNextState) => nextState = newNextState;
        public void SetNextStateToMain() => SetNextState(EntityStateCatalog.InstantiateState(mainStateType));

        public bool SetInterruptState(EntityState newNextState, InterruptPriority interruptPriority)
        {
            if (state.GetMinimumInterruptPriority() > interruptPriority) return false;
            SetNextState(newNextState);
            return true;
        }

        void SetState(EntityState newState)
        {
            nextState = null;
            state?.OnExit();
            state = newState;
            state.outer = this;
            state.OnEnter();
        }

        void FixedUpdate()
        {
            if (nextState != null) SetState(nextState);
            state.FixedUpdate();
        }
    }
}
