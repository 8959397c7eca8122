using System.Collections.Generic;
using Game.Engine;
using Game.UI;
using UnityEngine;

namespace Game.Content.Scripts
{
    /// <summary>
    /// Places numbered orders for random recipes: each goes into the order list with its
    /// ingredients' icons, and its number shows on the table.
    /// </summary>
    [DisallowMultipleComponent]
    public sealed class OrderSpawnerComponent : MonoBehaviour
    {
        [SerializeField]
        private CauldronCollectionSo[] recipes;

        [SerializeField]
        private OrderList orderList;

        [SerializeField]
        private TableOrderUi tableOrderUi;

        private int _orderNumber;

        /// <summary>
        /// Orders are numbered from 1; the icons follow the recipe's ingredient order.
        /// </summary>
        public void CreateRandomOrder()
        {
            _orderNumber++;
            var recipe = recipes[UnityEngine.Random.Range(0, recipes.Length)];

            var sprites = new List<Sprite>();
            foreach (var ingredient in recipe.ingredients)
            {
                sprites.Add(ingredient.icon);
            }

            var orderTitle = _orderNumber.ToString();
            orderList.AddOrderItem(orderTitle, sprites);
            tableOrderUi.orderNumberText.text = orderTitle;
        }
    }
}
