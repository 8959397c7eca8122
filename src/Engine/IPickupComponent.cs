/*
 * Contract for holders of a pickup item: a reparenting target, checks before putting or taking,
 * the held item (which may be null), and a removal hook.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Game.Engine
{
    public interface IPickupComponent
    {
        Transform GetParent();
        string GetName();
        string GetTag();
        bool CanPutPickupItemObject();
        bool PutPickupItemObject(IPickupItemObject obj);
        bool HasPickupItemObject();
        bool CanGetPickupItemObject();
        IPickupItemObject? GetPickupItemObject();
        void RemovedPickupItemObject();
    }
}
