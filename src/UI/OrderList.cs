/*
 * Spawns an order entry under this object, gives it its own icon list instance, sets its title and
 * adds one icon per sprite in list order.
 */
namespace Game.UI
{
    using UnityEngine;
    using System.Collections.Generic;
    
    public class OrderList : MonoBehaviour
    {
        public OrderItem prefabOrderItem;
        
        public OrderItem AddOrderItem(string orderTitle, List<Sprite> sprites)
        {
            var item = Instantiate(prefabOrderItem, transform);
            // The icon list is created per item and stored on it, so later code can reach the same
            // instance through the returned item.
            item.instanceOfPrefabIconList = Instantiate(item.prefabIconList, item.transform);
            
            item.orderNumberText.text = orderTitle;

            foreach (var sprite in sprites)
            {
                item.instanceOfPrefabIconList.AddSprite(sprite);
            }

            return item;
        }
    }
}
