/*
 * Exposes a Transform plus functions that read its position, rotation and forward vector at each
 * call, each registered by key through Get attributes. Compose binds the functions to the
 * serialized transform and must run before any of them is invoked; values are read live, not
 * cached.
 */
namespace Game.Engine
{
    using System;
    using UnityEngine;
    using Atomic.Elements;
    using Atomic.Objects;

    [Serializable]
    public sealed class TransformComponent
    {
        public Transform Transform => transform;

        [Get(TransformAPI.Transform, false)]
        [SerializeField] private Transform transform;

        public IAtomicFunction<Vector3> Position => position;
        
        [Get(TransformAPI.Position, false)]
        [SerializeField] private AtomicFunction<Vector3> position;

        public IAtomicFunction<Quaternion> Rotation => rotation;
        
        [Get(TransformAPI.Rotation, false)]
        [SerializeField] private AtomicFunction<Quaternion> rotation;

        public AtomicFunction<Vector3> Forward => forward;
        
        [Get(TransformAPI.Forward, false)]
        [SerializeField] private AtomicFunction<Vector3> forward;

        public void Compose()
        {
            // The lambdas capture this component, so reassigning the transform field later
            // redirects all three functions.
            position.Compose(() => transform.position);
            rotation.Compose(() => transform.rotation);
            forward.Compose(() => transform.forward);
        }
    }
}
