/*
 * Rotates a vector by Euler angles; input (0,0,1) with euler (0,90,0) becomes (1,0,0).
 */
namespace Game.Engine
{
    using UnityEngine;

    public static class InputHelper
    {
        public static Vector3 InputRotate(Vector3 input, Vector3 euler)
        {
            return Matrix4x4.Rotate(Quaternion.Euler(euler)).MultiplyPoint3x4(input);
        }
    }
}
