/*
 * Pickup item that exposes its GameObject and can be reparented under a Transform.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Game.Engine
{
    public interface IPickupItemObject
    {
        GameObject GetGameObject();
        void SetParentTransform(Transform parentTransform);
    }
}
