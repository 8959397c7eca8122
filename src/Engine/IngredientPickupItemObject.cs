/*
 * Pickup object that returns the ingredient item asset assigned in the inspector through the
 * IIngredientItem getter.
 */
namespace Game.Engine
{
    using UnityEngine;
    using Game.Content;
    
    public class IngredientPickupItemObject : PickupItemObject, IIngredientItem
    {
        [SerializeField] private IngredientPickupItemSo ingredientPickupItemSo;

        public IngredientPickupItemSo GetIngredientPickupItemSo()
        {
            return ingredientPickupItemSo;
        }
    }
}
