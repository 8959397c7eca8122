/*
 * Draws the object's forward, up and right axes as blue, green and red rays from its position
 * whenever Unity draws gizmos, each ray lineLength units long.
 */
namespace Game.Engine
{
    using UnityEngine;
    
    public class DrawLineAxis: MonoBehaviour
    {
        [SerializeField] private float lineLength = 2f;
        
        /// <summary>
        /// Seconds each ray stays visible after it is drawn.
        /// </summary>
        [SerializeField] private float debugDuration = 0.1f;

        private void OnDrawGizmos()
        {
            var localTransform = transform;
            var origin = localTransform.position;
            
            Debug.DrawRay(origin, localTransform.forward * lineLength, Color.blue, debugDuration);

            Debug.DrawRay(origin, localTransform.up * lineLength, Color.green, debugDuration);

            Debug.DrawRay(origin, localTransform.right * lineLength, Color.red, debugDuration);
        }
    }
}
