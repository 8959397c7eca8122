/*
 * String keys for input values, each equal to its own name through nameof, for example
 * "InputLookAtPosition".
 */
using Atomic.Elements;
using UnityEngine;

namespace Game.Engine
{
    public static class InputAPI
    {
        public const string InputLookAtPosition = nameof(InputLookAtPosition);    
        public const string InputDirectionAsVector3 = nameof(InputDirectionAsVector3);
        public const string InputDirectionAsVector2 = nameof(InputDirectionAsVector2);
    }
}
