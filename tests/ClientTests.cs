/*
 * Drives the client flow: a client spawned by ClientController walks from the entry way point to
 * the counter and places an order, which shows up both in the OrderList and in the table's number
 * text. Told to walk back, it returns to the entry, and after the activation delay the same
 * character comes back and orders again. Helpers build the order list from nested templates whose
 * fields are set by name through EngineHost.Add, read the list back as one string per order, and
 * make recipes whose ingredients carry named sprites. A further test expects the controller to
 * reject fewer than two way points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Content;
using Game.Content.Scripts;
using Game.Content.Scripts.Client;
using Game.Engine;
using Game.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public sealed class ClientTests : SceneTest
    {
        /// <summary>
        /// An OrderList whose OrderItem prefab has an IconList prefab with an IconItem prefab.
        /// </summary>
        private static OrderList OrderList()
        {
            // The third argument false creates the root inactive, as other tests confirm through
            // activeSelf; the icon, icon list and order item templates all hang under it.
            var prefabs = EngineHost.Create("order prefabs", null, false);
            var icon = EngineHost.Create("icon", prefabs.transform);
            // Fields are given as (name, value) pairs: the IconList template gets the IconItem
            // template, whose image is an Image on the same object.
            var iconList = EngineHost.Add<IconList>(EngineHost.Create("icons", prefabs.transform),
                ("prefabIconItem", EngineHost.Add<IconItem>(icon, ("image", icon.AddComponent<Image>()))));
            var item = EngineHost.Create("item", prefabs.transform);
            // The OrderItem template points at the IconList template and a number text, which
            // Orders reads back as the first word of each order.
            var orderItem = EngineHost.Add<OrderItem>(item, ("prefabIconList", iconList),
                ("orderNumberText", EngineHost.Add<TextMeshProUGUI>(EngineHost.Create("number", item.transform))));
            return EngineHost.Add<OrderList>(EngineHost.Create("orders"), ("prefabOrderItem", orderItem));
        }

        /// <summary>
        /// Each order becomes one string: its number text followed by the sprite names of its
        /// IconItem children in child order, so order 1 of a bread and cheese recipe reads "1 bread
        /// cheese".
        /// </summary>
        private static string[] Orders(OrderList list) => list.GetComponentsInChildren<OrderItem>().Select(order =>
            string.Join(" ", order.GetComponentsInChildren<IconItem>().Select(icon => icon.image.sprite.name).Prepend(order.orderNumberText.text))).ToArray();

        private static CauldronCollectionSo Recipe(params string[] icons)
        {
            var recipe = ScriptableObject.CreateInstance<CauldronCollectionSo>();
            // Each icon name becomes one ingredient whose sprite carries that name, in the given
            // order, so Recipe("bread", "cheese") gives bread first and cheese second.
            recipe.ingredients = icons.Select(icon =>
            {
                var ingredient = ScriptableObject.CreateInstance<IngredientPickupItemSo>();
                ingredient.icon = new Sprite { name = icon };
                return ingredient;
            }).ToArray();
            return recipe;
        }

        [Fact]
        public void ClientWalksToTheCounterOrdersWalksBackAndTheNextOneOrdersAgain()
        {
            var tableText = EngineHost.Add<TextMeshProUGUI>(EngineHost.Create("table text"));
            var orderList = OrderList();
            // The spawner has a single recipe, so every order reads "bread cheese"; the table UI
            // text is expected to show the latest order number.
            var spawner = EngineHost.Add<OrderSpawnerComponent>(EngineHost.Create("spawner"), ("recipes", new[] { Recipe("bread", "cheese") }),
                ("orderList", orderList), ("tableOrderUi", EngineHost.Add<TableOrderUi>(EngineHost.Create("table"), ("orderNumberText", tableText))));
            var points = EngineHost.Create("points");
            var (entry, counter) = (EngineHost.Create("entry", points.transform), EngineHost.Create("counter", points.transform));
            // The counter sits 3 units along z from the entry; at the 3.5 units per second seen in
            // the other tests that takes about 0.86 s, within the 1.2 s runs below.
            counter.transform.position = new Vector3(0f, 0f, 3f);
            var controller = EngineHost.Add<ClientController>(EngineHost.Create("clients"),
                ("characterPrefab", Character("client", true, EngineHost.Create("prefabs", null, false))),
                ("wayPoints", EngineHost.Add<WayPoints>(points, ("transforms", new[] { entry.transform, counter.transform }))),
                ("orderSpawnerComponent", spawner), ("maxTimeActivate", 2f));
            // Once the controller is added, both way point objects are expected to be hidden.
            Assert.False(entry.activeSelf || counter.activeSelf);

            // Up to 101 frames run until a Character exists, so the check does not hang on exactly
            // when within maxTimeActivate the client appears.
            for (var frame = 0; frame <= 100 && EngineHost.FindAll<Character>().Length == 0; frame++) EngineHost.Frame();
            var client = Assert.Single(EngineHost.FindAll<Character>());
            Near(entry.transform.position, client.transform.position, 0.1f);
            EngineHost.Run(1.2f);
            Near(counter.transform.position, client.transform.position, 0.1f);
            Assert.Equal(new[] { "1 bread cheese" }, Orders(orderList));
            Assert.Equal("1", tableText.text);

            // The client leaves only when told, and its order stays listed after it has walked
            // back.
            controller.ClientMoveBack();
            EngineHost.Run(1.2f);
            Near(entry.transform.position, client.transform.position, 0.1f);
            Assert.Single(Orders(orderList));
            // 3.2 s covers the reactivation delay plus the walk; the same Character object must
            // return, not a new one, and order 2 is appended after order 1.
            EngineHost.Run(3.2f);
            Assert.Same(client, Assert.Single(EngineHost.FindAll<Character>()));
            Near(counter.transform.position, client.transform.position, 0.1f);
            Assert.Equal(new[] { "1 bread cheese", "2 bread cheese" }, Orders(orderList));
            Assert.Equal("2", tableText.text);
        }

        [Fact]
        public void FewerThanTwoWayPointsThrow()
        {
            var points = EngineHost.Create("points");
            var wayPoints = EngineHost.Add<WayPoints>(points, ("transforms", new[] { EngineHost.Create("only", points.transform).transform }));
            // Adding the controller with a single way point must throw from its setup with exactly
            // this message.
            var error = Assert.Throws<Exception>(() => EngineHost.Add<ClientController>(EngineHost.Create("clients"), ("wayPoints", wayPoints)));
            Assert.Equal("Required minimum 2 way points", error.Message);
        }

        [Fact]
        public void OrderListShowsTheTitleWithOneIconPerSpriteInOrder()
        {
            var list = OrderList();
            // Icons follow the order of the sprites given, and an empty sprite list still yields
            // an item showing only its number.
            list.AddOrderItem("7", new List<Sprite> { new() { name = "tomato" }, new() { name = "bread" } });
            list.AddOrderItem("8", new List<Sprite>());
            Assert.Equal(new[] { "7 tomato bread", "8" }, Orders(list));
        }
    }
}
