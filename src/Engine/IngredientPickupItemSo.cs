/*
 * Asset describing an ingredient item: a key name, its pickup prefab and an icon sprite.
 */
namespace Game.Engine
{
    using UnityEngine;
    
    [CreateAssetMenu(menuName = "So/Game Content/New Ingredient Pickup Item So")]
    public class IngredientPickupItemSo : ScriptableObject
    {
        public string keyName;
        
        public PickupItemObject prefab;
        
        public Sprite icon;
    }
}
