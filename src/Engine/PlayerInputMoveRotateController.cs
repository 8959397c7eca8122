/*
 * Routes player input into a movable output. Every frame it copies the move-input direction to the
 * output's move direction and the rotate-input direction to its rotation direction, each
 * optionally passed through the isometric adjustment. It also writes the output's position into
 * the rotate source's look-at variable, which mouse-based input uses as its origin. Variables are
 * looked up once in Start by their API keys, with an error logged for each required one that is
 * missing, and Update skips any pair that lacks a side.
 */
using Atomic.Behaviours;
using Atomic.Elements;
using Atomic.Extensions;
using Atomic.Objects;
using UnityEngine;

namespace Game.Engine
{
    public sealed class PlayerInputMoveRotateController : AtomicBehaviour
    {
        /// <summary>
        /// Source behaviour expected to expose an InputDirectionAsVector3 variable for movement.
        /// </summary>
        [SerializeField] private AtomicBehaviour inputMoveDirection;
        /// <summary>
        /// Source for rotation. It may also expose InputLookAtPosition, which is optional.
        /// </summary>
        [SerializeField] private AtomicBehaviour inputRotateDirection;
        [SerializeField] private AtomicBehaviour output;
        [SerializeField] private bool isometricEnabled;
        /// <summary>
        /// Passed to InputHelper.InputRotate together with each direction, but only while
        /// isometricEnabled is set.
        /// </summary>
        [SerializeField] private Vector3 isometricEuler = new(0.0f, 45.0f, 0.0f);

        private IAtomicVariable<Vector3> _inputLookAtPosition;
        
        private IAtomicVariable<Vector3> _inputMoveDirection;
        private IAtomicVariable<Vector3> _inputRotateDirection;
        
        private Transform _outputTransform;
        private IAtomicVariable<Vector3> _outputMoveDirection;
        private IAtomicVariable<float> _outputMoveSpeed;
        private IAtomicVariable<Vector3> _outputRotationDirection;
        private IAtomicVariable<float> _outputRotationSpeed;

        private void Awake()
        {
            Compose();
        }

        /// <summary>
        /// Can be switched at runtime and takes effect on the next Update.
        /// </summary>
        public void SetIsometricEnabled(bool value)
        {
            isometricEnabled = value;
        }

        /// <summary>
        /// Lookups run in Start, after the referenced behaviours have run their Awake, where the
        /// shown input handlers call Compose.
        /// </summary>
        private void Start()
        {
            _inputMoveDirection = inputMoveDirection.GetVariable<Vector3>(InputAPI.InputDirectionAsVector3);
            if (_inputMoveDirection == null)
            {
                Debug.LogError($"Input Move Direction InputAPI [ {InputAPI.InputDirectionAsVector3} ] not found in [ {inputMoveDirection.GetType()}:{inputMoveDirection.name} ]");
            }

            _inputRotateDirection = inputRotateDirection.GetVariable<Vector3>(InputAPI.InputDirectionAsVector3);
            if (_inputRotateDirection == null)
            {
                Debug.LogError($"Input Rotate Direction InputAPI [ {InputAPI.InputDirectionAsVector3} ] not found in [ {inputRotateDirection.GetType()}:{inputRotateDirection.name} ]");
            }

            // No error is logged here. The keyboard direction source has no look-at variable,
            // while the mouse source does.
            _inputLookAtPosition = inputRotateDirection.GetVariable<Vector3>(InputAPI.InputLookAtPosition);

            _outputTransform = output.Get<Transform>(TransformAPI.Transform);
            if (_outputTransform == null)
            {
                Debug.LogError($"Output TransformAPI [ {TransformAPI.Transform} ] not found in [ {output.GetType()}:{output.name} ]");
            }

            _outputMoveDirection = output.GetVariable<Vector3>(MovementAPI.MoveDirection);
            if (_outputMoveDirection == null)
            {
                Debug.LogError($"Output MovementAPI [ {MovementAPI.MoveDirection} ] not found in [ {output.GetType()}:{output.name} ]");
            }

            _outputMoveSpeed = output.GetVariable<float>(MovementAPI.MoveSpeed);
            if (_outputMoveSpeed == null)
            {
                Debug.LogError($"Output MovementAPI [ {MovementAPI.MoveSpeed} ] not found in [ {output.GetType()}:{output.name} ]");
            }

            _outputRotationSpeed = output.GetVariable<float>(RotationAPI.RotationSpeed);
            if (_outputRotationSpeed == null)
            {
                Debug.LogError($"Output RotationAPI [ {RotationAPI.RotationSpeed} ] not found in [ {output.GetType()}:{output.name} ]");
            }

            _outputRotationDirection = output.GetVariable<Vector3>(RotationAPI.RotationDirection);
            if (_outputRotationDirection == null)
            {
                Debug.LogError($"Output RotationAPI [ {RotationAPI.RotationDirection} ] not found in [ {output.GetType()}:{output.name} ]");
            }
        }

        protected override void Update()
        {
            base.Update();

            // The output position is written here for the rotate source to read. Whether that
            // source sees this frame's position or last frame's depends on the Update order
            // between the two.
            if (_inputLookAtPosition != null)
            {
                _inputLookAtPosition.Value = _outputTransform.position;
            }

            if (_outputMoveDirection != null && _inputMoveDirection != null)
            {
                var moveDirection = _inputMoveDirection.Value;
                
                if (isometricEnabled)
                {
                    // Movement and rotation get the same isometric adjustment, so both stay in one
                    // frame of reference.
                    moveDirection = InputHelper.InputRotate(moveDirection, isometricEuler);
                }

                _outputMoveDirection.Value = moveDirection;
            }
            
            if (_outputRotationDirection != null && _inputRotateDirection != null)
            {
                var rotateDirection = _inputRotateDirection.Value;
                
                if (isometricEnabled)
                {
                    rotateDirection = InputHelper.InputRotate(rotateDirection, isometricEuler);
                }

                _outputRotationDirection.Value = rotateDirection;
            }
        }
    }
}
