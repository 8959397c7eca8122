/*
 * Asset describing a cauldron item: a key name, its pickup prefab and a score value that defaults
 * to 10.
 */
namespace Game.Engine
{
    using UnityEngine;
    
    [CreateAssetMenu(menuName = "So/Game Content/New Cauldron Pickup Item So")]
    public class CauldronPickupItemSo : ScriptableObject
    {
        public string keyName;
        
        public PickupItemObject prefab;

        public int scorePoint = 10;
    }
}
