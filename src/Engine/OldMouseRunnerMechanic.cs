/*
 * Drives a runner while the right mouse button is held. The object moves forward at moveSpeed with
 * its world X clamped to a lane, and horizontal mouse movement in pixels adds straight to a yaw
 * kept between the rotate limits. When the button is released, the yaw eases back to zero at
 * smoothReturnToForward degrees per second. The yaw is written every frame and replaces any other
 * rotation.
 */
using System;
using UnityEngine;

namespace Game.Engine
{
    [Serializable]
    public class OldMouseRunnerMechanic : MonoBehaviour
    {
        [SerializeField] private float moveSpeed = 5.0f;
        [SerializeField] private float rotateClampMinY = -70.0f;
        [SerializeField] private float rotateClampMaxY = 70.0f;
        [SerializeField] private float moveClampMinX = -2.0f;
        [SerializeField] private float moveClampMaxX = 2.0f;
        [SerializeField] private float smoothReturnToForward = 500;
        private float _oldMousePositionX;
        private float _eulerY;
        private Vector3 _eulerAngles;

        private void Update()
        {
            // The cursor X is stored on press, so the first held frame adds no sudden turn.
            if (Input.GetMouseButtonDown(1))
            {
                _oldMousePositionX = Input.mousePosition.x;
            }
        
            if (Input.GetMouseButton(1))
            {
                var position = transform.position + transform.forward * Time.deltaTime * moveSpeed;
                position.x = Mathf.Clamp(position.x, moveClampMinX, moveClampMaxX);
                transform.position = position;
                
                var differenceX = Input.mousePosition.x - _oldMousePositionX;
                _oldMousePositionX = Input.mousePosition.x;
                // One pixel adds one degree. For example, a 30-pixel move from a yaw of 60 gives
                // 90, which is clamped to 70.
                _eulerY += differenceX;
                _eulerY = Mathf.Clamp(_eulerY, rotateClampMinY, rotateClampMaxY);
                _eulerAngles = new Vector3(0.0f, _eulerY, 0.0f);
            }
            else if (smoothReturnToForward > 0.0f)
            {
                if (_eulerY < 0.0f)
                {
                    // At 500 degrees per second and 0.02 s per frame, the yaw moves 10 degrees per
                    // frame toward zero and stops at exactly zero without overshooting.
                    _eulerY += Time.deltaTime * smoothReturnToForward;
                    if (_eulerY > 0.0f) { _eulerY = 0.0f; }
                }
                else if (_eulerY > 0.0f) 
                {
                    _eulerY -= Time.deltaTime * smoothReturnToForward;
                    if (_eulerY < 0.0f) { _eulerY = 0.0f; }
                }

                _eulerAngles = new Vector3(0.0f, _eulerY, 0.0f);
            }
        
            if (Input.GetMouseButtonUp(1))
            {
                _oldMousePositionX = Input.mousePosition.x;
            }
        
            transform.eulerAngles = _eulerAngles;
        }
    }
}
