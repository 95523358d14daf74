/*
 * PlayMaker action that feeds the FSM's speed and angle values into a Locomotion helper built
 * around the target's Animator. OnEnter resolves the target and finishes early if the target or
 * its Animator is missing. Otherwise it creates the helper and applies the values once. When
 * everyFrame is set, OnUpdate keeps reapplying them each frame.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {

    [ActionCategory(ActionCategory.Animator)]
    [Tooltip("Bridge for the Locomotion system.")]
    public class DoLocomotion : FsmStateAction {
        [RequiredField]
        [CheckForComponent(typeof(Animator))]
        [Tooltip("The target. An Animator component is required")]
        public FsmOwnerDefault gameObject;

        [Tooltip("The speed value")]
        public FsmFloat speed;

        [Tooltip("Optional: The angle value")]
        public FsmFloat angle;

        [Tooltip("Repeat every frame. Useful when changing over time.")]
        public bool everyFrame;

        private Animator _animator;
        protected Locomotion _locomotion;

        public override void Reset() {
            gameObject = null;
            speed = null;
            angle = null;
            everyFrame = true;
        }

        public override void OnEnter() {
            var go = Fsm.GetOwnerDefaultTarget(gameObject);
            if (go == null) {
                Finish();
                return;
            }

            _animator = go.GetComponent<Animator>();
            if (_animator == null) {
                Finish();
                return;
            }

            // A new helper is built on each state entry, so none of its state carries over from an
            // earlier visit.
            _locomotion = new Locomotion(_animator);

            SetLocomotion();

            // Finishing here stops OnUpdate from running, so with everyFrame false the values are
            // sent only once.
            if (!everyFrame) {
                Finish();
            }
        }

        public override void OnUpdate() {
            SetLocomotion();
        }

        public void SetLocomotion() {
            _locomotion.Do(speed.Value, angle.Value);
        }
    }
}
