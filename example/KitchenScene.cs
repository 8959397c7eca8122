/*
 * Builds the kitchen through EngineHost, and Describe reads its state back as one line once frames
 * have run. Keys reach the player through one OldKeyDirectionInputHandler, which is given the
 * NavButtons and serves as PlayerInputMoveRotateController's input. Two mouse buttons call the
 * player's interaction handlers. Ingredients and recipes are ScriptableObjects made at run time.
 * OrderSpawnerComponent draws on the recipes and writes to OrderList and the table's order number,
 * and ClientController gets a client template, two way points and the spawner.
 */
using System;
using System.Linq;
using Game.Content;
using Game.Content.Scripts;
using Game.Content.Scripts.Client;
using Game.Engine;
using Game.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game.Example
{
    /// <summary>
    /// The kitchen scene built in code as a scene file would build it: serialized fields set on
    /// inactive objects, then the objects activated; prefabs kept under an inactive parent.
    /// </summary>
    public sealed class KitchenScene
    {
        /// <summary>
        /// Tables are put on this layer, and Character sets interactLayerMask to 1 &lt;&lt; 8 =
        /// 256, the single bit for it, so the two must change together.
        /// </summary>
        private const int InteractLayer = 8;

        /// <summary>
        /// These fields keep the objects Describe reads, so the constructor must finish before
        /// Describe is called.
        /// </summary>
        private readonly Character _player;
        private readonly PickupHolderComponent _hands;
        private readonly PickupHolderComponent[] _tables;
        private readonly Image[] _navPressedImages;
        private readonly OrderList _orderList;

        public KitchenScene()
        {
            // Prefabs is inactive, so the client, order and icon templates parented under it never
            // wake or update. They only serve as originals to clone, as IconList.AddSprite does
            // with its IconItem.
            var prefabs = EngineHost.Create("Prefabs", null, false);

            // The path goes through the nested "sound" section. With one clip in the array, every
            // footstep GameManagerSound plays is "footstep", since Random.Range(0, 1) can only be
            // 0.
            EngineHost.Add<GameManager>(EngineHost.Create("GameManager"), ("sound.footstepClips", new[] { new AudioClip { name = "footstep" } }));

            _player = Character("Player", null);
            _hands = Holder(_player.gameObject);
            var navButtons = EngineHost.Create("NavButtons");
            // Each image is created inactive and named by its key. No key shows as pressed until
            // its image is activated, and Describe lists the active ones as the held keys.
            _navPressedImages = new[] { "up", "down", "left", "right" }
                .Select(key => EngineHost.Add<Image>(EngineHost.Create(key, navButtons.transform, false))).ToArray();
            // buttonKey is the image's own name, so the key "up" finds the image named "up".
            EngineHost.Add<NavButtons>(navButtons, ("navButtonArray", _navPressedImages
                .Select(image => new NavButtons.NavButtonStruct { buttonKey = image.name, selectedButtonImage = image }).ToArray()));
            var keys = EngineHost.Add<OldKeyDirectionInputHandler>(EngineHost.Create("Keys"), ("navButtons", navButtons.GetComponent<NavButtons>()));
            // The same handler instance feeds both movement and rotation, and the player Character
            // is the output of both.
            EngineHost.Add<PlayerInputMoveRotateController>(EngineHost.Create("PlayerInput"),
                ("inputMoveDirection", keys), ("inputRotateDirection", keys), ("output", _player));
            // Button 0 goes to primary interaction and button 1 to secondary. The EventArgs passed
            // in are ignored.
            MouseButton("Mouse0", 0, _ => _player.InteractPrimaryHandler());
            MouseButton("Mouse1", 1, _ => _player.InteractSecondaryHandler());

            var tomato = Ingredient("tomato");
            var cheese = Ingredient("cheese");
            var bread = Ingredient("bread");
            // _tables[0] is "Table" in front of the origin, and "EmptyTable" sits 3 units to the
            // side. Describe prints them in this order.
            _tables = new[] { Table("Table", new Vector3(0f, 0.5f, 1.2f)), Table("EmptyTable", new Vector3(3f, 0.5f, 0f)) };
            // The scene's only loose ingredient is a tomato item parented under what the first
            // table's GetParent returns. EmptyTable gets none.
            EngineHost.Add<IngredientPickupItemObject>(EngineHost.Create("tomato", _tables[0].GetParent()), ("ingredientPickupItemSo", tomato));

            _orderList = OrderList(prefabs);
            // OrderSpawnerComponent.CreateRandomOrder writes each new order number into this text
            // through TableOrderUi.
            var tableOrderText = EngineHost.Add<TextMeshProUGUI>(EngineHost.Create("TableOrderNumber"));
            var tableOrderUi = EngineHost.Add<TableOrderUi>(EngineHost.Create("TableOrderUi"), ("orderNumberText", tableOrderText));
            // Example: if the first order draws the sandwich, its number is 1 and its icons follow
            // the ingredient order, so Describe prints "#1 [bread cheese tomato]". A salad would
            // print "[tomato cheese]".
            var orderSpawner = EngineHost.Add<OrderSpawnerComponent>(EngineHost.Create("OrderSpawner"),
                ("recipes", new[] { Recipe("salad", tomato, cheese), Recipe("sandwich", bread, cheese, tomato) }),
                ("orderList", _orderList), ("tableOrderUi", tableOrderUi));

            var wayPoints = EngineHost.Create("WayPoints");
            // The index names the points WayPoint0 at (-5, 0, -5) and WayPoint1 at (-5, 0, 2), in
            // the order given.
            var points = new[] { new Vector3(-5f, 0f, -5f), new Vector3(-5f, 0f, 2f) }
                .Select((position, index) => WayPoint($"WayPoint{index}", wayPoints.transform, position)).ToArray();
            // The client template is built under the inactive Prefabs, so it does not run itself.
            // The activation times are passed through as 1 and 5 seconds.
            EngineHost.Add<ClientController>(EngineHost.Create("Clients"), ("characterPrefab", Character("Client", prefabs.transform)),
                ("wayPoints", EngineHost.Add<WayPoints>(wayPoints, ("transforms", points))), ("orderSpawnerComponent", orderSpawner),
                ("minTimeActivate", 1f), ("maxTimeActivate", 5f));
        }

        /// <summary>
        /// One line: the player, what its hands and the tables hold, the client and the orders.
        /// </summary>
        public string Describe()
        {
            // FindAll skips inactive objects, so the Client template under Prefabs never counts.
            // Only clients placed in the active scene are listed.
            var clients = EngineHost.FindAll<Character>().Where(character => character != _player).Select(character => character.transform.position.ToString());
            // Each order reads as its number text plus the sprite names of its icons, and those
            // names equal the ingredient names set in Ingredient.
            var orders = _orderList.GetComponentsInChildren<OrderItem>().Select(order =>
                $"#{order.orderNumberText.text} [{string.Join(" ", order.GetComponentsInChildren<IconItem>().Select(icon => icon.image.sprite.name))}]");
            var pressed = _navPressedImages.Where(image => image.gameObject.activeSelf).Select(image => image.name);
            // DefaultIfEmpty prints "none" when there is no client or no order, rather than an
            // empty list.
            return $"player {_player.transform.position} facing {_player.transform.forward} keys [{string.Join(" ", pressed)}]" +
                   $" | hands {Held(_hands)} | tables {string.Join(", ", _tables.Select(Held))}" +
                   $" | client {string.Join(", ", clients.DefaultIfEmpty("none"))} | orders {string.Join(", ", orders.DefaultIfEmpty("none"))}";
        }

        /// <summary>
        /// "-" is printed both when the holder has no item and when that item has no game object.
        /// </summary>
        private static string Held(PickupHolderComponent holder) =>
            holder.GetPickupItemObject()?.GetGameObject() is { } item ? $"{item.name} at {item.transform.position}" : "-";

        /// <summary>
        /// The Animator and AnimatorDispatcher go on a "Model" child rather than on the root.
        /// Nested paths set the core's transform and the interact mask before Add wakes the
        /// Character.
        /// </summary>
        private static Character Character(string name, Transform parent)
        {
            var go = EngineHost.Create(name, parent);
            var model = EngineHost.Create("Model", go.transform);
            return EngineHost.Add<Character>(go,
                ("core.moveRotateTransform.transformComponent.transform", go.transform),
                ("core.interactComponent.interactLayerMask", (LayerMask)(1 << InteractLayer)),
                ("anim.animator", model.AddComponent<Animator>()),
                ("anim.dispatcher", model.AddComponent<AnimatorDispatcher>()));
        }

        /// <summary>
        /// A pickup holder whose items sit on a point half a unit above the object.
        /// </summary>
        private static PickupHolderComponent Holder(GameObject go)
        {
            var point = EngineHost.Create("PickupPoint", go.transform);
            point.transform.localPosition = new Vector3(0f, 0.5f, 0f);
            return EngineHost.Add<PickupHolderComponent>(go, ("visualPickupPoint", point.transform));
        }

        private static PickupHolderComponent Table(string name, Vector3 position)
        {
            // A table needs the interact layer, a BoxCollider and an InteractComponent to be found
            // by the interaction ray. Content.Scripts is named because Game.Content has its own
            // InteractComponent.
            var table = EngineHost.Create(name);
            table.transform.position = position;
            table.layer = InteractLayer;
            table.AddComponent<BoxCollider>();
            table.AddComponent<Content.Scripts.InteractComponent>();
            return Holder(table);
        }

        /// <summary>
        /// A mouse button whose down event the scene wires to a handler.
        /// </summary>
        private static void MouseButton(string name, int button, UnityAction<EventArgs> onButtonDown)
        {
            var buttonDown = new EmptyUnityEvent();
            buttonDown.AddListener(onButtonDown);
            EngineHost.Add<OldMouseButtonInputHandler>(EngineHost.Create(name), ("button", button), ("onButtonDown", buttonDown));
        }

        private static IngredientPickupItemSo Ingredient(string name)
        {
            // The sprite takes the ingredient's name, so order icons print as ingredient names in
            // Describe.
            var ingredient = ScriptableObject.CreateInstance<IngredientPickupItemSo>();
            ingredient.name = ingredient.keyName = name;
            ingredient.icon = new Sprite { name = name };
            return ingredient;
        }

        private static CauldronCollectionSo Recipe(string name, params IngredientPickupItemSo[] ingredients)
        {
            var recipe = ScriptableObject.CreateInstance<CauldronCollectionSo>();
            recipe.name = recipe.keyName = name;
            recipe.ingredients = ingredients;
            return recipe;
        }

        private static Transform WayPoint(string name, Transform parent, Vector3 position)
        {
            var point = EngineHost.Create(name, parent);
            point.transform.position = position;
            return point.transform;
        }

        /// <summary>
        /// OrderList with an OrderItem prefab, whose IconList prefab makes one IconItem per icon.
        /// </summary>
        private static OrderList OrderList(GameObject prefabs)
        {
            // The templates form a chain of references, read from the inside out: IconItem with an
            // Image, IconList pointing at IconItem, OrderItem pointing at IconList with a "Number"
            // text child, and finally OrderList pointing at OrderItem. Only OrderList is active at
            // the root.
            var iconItem = EngineHost.Create("IconItem", prefabs.transform);
            EngineHost.Add<IconItem>(iconItem, ("image", iconItem.AddComponent<Image>()));
            var iconList = EngineHost.Add<IconList>(EngineHost.Create("IconList", prefabs.transform),
                ("prefabIconItem", iconItem.GetComponent<IconItem>()));
            var orderItem = EngineHost.Create("OrderItem", prefabs.transform);
            EngineHost.Add<OrderItem>(orderItem, ("prefabIconList", iconList),
                ("orderNumberText", EngineHost.Add<TextMeshProUGUI>(EngineHost.Create("Number", orderItem.transform))));
            return EngineHost.Add<OrderList>(EngineHost.Create("OrderList"), ("prefabOrderItem", orderItem.GetComponent<OrderItem>()));
        }
    }
}
