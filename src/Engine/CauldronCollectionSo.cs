/*
 * Asset holding a key name, an array of ingredient item assets and a result cauldron item asset,
 * creatable from the asset menu.
 */
namespace Game.Engine
{
    using UnityEngine;
    
    [CreateAssetMenu(menuName = "So/Game Content/New Cauldron Collection So")]
    public class CauldronCollectionSo : ScriptableObject
    {
        public string keyName;
        public IngredientPickupItemSo[] ingredients;
        public CauldronPickupItemSo resultCauldron;
    }
}
