/*
 * Pickup object that returns the cauldron item asset assigned in the inspector through the
 * ICauldronItem getter.
 */
namespace Game.Engine
{
    using UnityEngine;
    using Game.Content;
    
    public class CauldronPickupItemObject : PickupItemObject, ICauldronItem
    {
        [SerializeField] private CauldronPickupItemSo cauldronPickupItemSo;

        public CauldronPickupItemSo GetCauldronPickupItemSo()
        {
            return cauldronPickupItemSo;
        }
    }
}
