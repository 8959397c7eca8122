/*
 * Lets pickup logic hand over an item: it exposes the item's GameObject and moves it under a new
 * parent at the parent's position.
 */
using UnityEngine;

namespace Game.Engine
{
    public class PickupItemObject : MonoBehaviour, IPickupItemObject
    {
        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public void SetParentTransform(Transform parentTransform)
        {
            transform.SetParent(parentTransform);
            transform.position = parentTransform.position;
        }
    }
}
