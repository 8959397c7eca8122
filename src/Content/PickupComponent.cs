/*
 * Base MonoBehaviour for objects that hold a pickup item. Items are attached by reparenting them
 * under visualPickupPoint. Whether an item is held is found by searching this object's active
 * hierarchy for an IPickupItemObject. Subclasses override the can-checks and hooks to add their
 * own rules.
 */
using Game.Engine;
using JetBrains.Annotations;
using UnityEngine;

namespace Game.Content
{
    public abstract class PickupComponent : MonoBehaviour, IPickupComponent
    {
        [SerializeField]
        private Transform visualPickupPoint;
        
        public Transform GetParent()
        {
            return visualPickupPoint;
        }
        public string GetName()
        {
            return name;
        }
        public string GetTag()
        {
            return tag;
        }
        public virtual bool CanGetPickupItemObject()
        {
            // logic pickup item
            return true;
        }
        public virtual bool CanPutPickupItemObject()
        {
            // logic pickup item
            return true;
        }
        public virtual bool HasPickupItemObject()
        {
            // Derived from GetPickupItemObject, so an override of that method changes this result
            // too.
            return GetPickupItemObject() != null;
        }
        /// <summary>
        /// Returns true without consulting CanPutPickupItemObject; that check is up to the caller.
        /// </summary>
        public virtual bool PutPickupItemObject(IPickupItemObject obj)
        {
            obj.SetParentTransform(GetParent());
            return true;
        }
        [CanBeNull]
        public virtual IPickupItemObject GetPickupItemObject()
        {
            return GetComponentInChildren<IPickupItemObject>();
        }
        public virtual void RemovedPickupItemObject()
        {
            
        }
    }
}
