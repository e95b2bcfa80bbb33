/*
 * Component that runs a timed effect on a target. Assigning a target schedules ApplyEffect through
 * Unity's Invoke, once or repeating, and schedules EndEffect after duration, which cancels
 * everything pending. Subclasses override ApplyEffect and EndEffect to supply the behaviour.
 */
using UnityEngine;

namespace ZalroRio
{
    public class TimedEffect : MonoBehaviour
    {
        [HideInInspector] public float duration;
        [HideInInspector] public float startTime;
        [HideInInspector] public float repeatTime;
        [HideInInspector] public bool ready;

        GameCharacter _target;
        public GameCharacter target
        {
            get => _target;
            set
            {
                // Null assignments are ignored, which is why OnDespawned clears the field
                // directly.
                if (value != null)
                {
                    _target = value;
                    // Init runs on every non-null assignment while ready is false, and each run
                    // queues another schedule. Nothing in this class sets ready.
                    if (!ready)
                        Init();
                }
            }
        }

        protected virtual void OnSpawned()
        {
        }

        protected virtual void OnDespawned()
        {
            CancelInvoke();
            _target = null;
        }

        public virtual void Init()
        {
            // Method names are passed as strings, so renaming ApplyEffect or EndEffect stops them
            // from running. Example: startTime 0.5, repeatTime 1 and duration 3 apply at 0.5, 1.5
            // and 2.5 seconds, then end at 3. duration counts from this call, so a duration
            // shorter than startTime ends the effect before any apply.
            if (repeatTime > 0.0f)
                InvokeRepeating("ApplyEffect", startTime, repeatTime);
            else
                Invoke("ApplyEffect", startTime);
            Invoke("EndEffect", duration);
        }

        public virtual void StartEffect()
        {
            if (repeatTime > 0.0f)
                InvokeRepeating("ApplyEffect", startTime, repeatTime);
            else
                Invoke("ApplyEffect", startTime);
            Invoke("EndEffect", duration);
        }

        protected virtual void ApplyEffect()
        {
        }

        protected virtual void EndEffect()
        {
            // CancelInvoke with no arguments stops every pending Invoke on this component,
            // including the repeating ApplyEffect.
            CancelInvoke();
        }
    }
}
