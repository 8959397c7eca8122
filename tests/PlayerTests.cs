/*
 * Tests the player side of the game. Keyboard and mouse input handlers feed a
 * PlayerInputMoveRotateController that moves and turns a character, while nav buttons light up for
 * held directions. Footsteps play through the GameManager singleton. Facing a table on the
 * interact layer selects it, and primary and secondary interactions then pick items up, put them
 * down or push a rigidbody. Helpers build holders with a pickup point half a unit up, tables,
 * ingredients placed in a holder, and the rig joining input handler, nav buttons and character.
 * Tests set held keys or the mouse position, run frames, then check transforms, nav images, event
 * logs or the written output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Atomic.Behaviours;
using Atomic.Elements;
using Game.Content;
using Game.Content.Scripts;
using Game.Engine;
using Game.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using TableInteract = Game.Content.Scripts.InteractComponent;

namespace Game.Tests
{
    public sealed class PlayerTests : SceneTest
    {
        /// <summary>
        /// Faces +x, while characters start facing +z toward the front table.
        /// </summary>
        private static readonly Quaternion FacingRight = Quaternion.Euler(0f, 90f, 0f);

        private static PickupHolderComponent Holder(GameObject go)
        {
            var point = EngineHost.Create("point", go.transform);
            // The point sits 0.5 above its owner, and held items are placed there.
            point.transform.localPosition = new Vector3(0f, 0.5f, 0f);
            return EngineHost.Add<PickupHolderComponent>(go, ("visualPickupPoint", point.transform));
        }

        /// <summary>
        /// A table on the interact layer: a unit box collider, the interact component and a holder.
        /// </summary>
        private static TableInteract Table(string name, Vector3 position, params (string, object)[] fields)
        {
            var table = EngineHost.Create(name);
            table.transform.position = position;
            // Only tables on the interact layer are found; a table moved to layer 0 is never
            // selected.
            table.layer = InteractLayer;
            table.AddComponent<BoxCollider>();
            Holder(table);
            return EngineHost.Add<TableInteract>(table, fields);
        }

        private static IngredientPickupItemObject Ingredient(PickupComponent holder, string name = "tomato")
        {
            var data = ScriptableObject.CreateInstance<IngredientPickupItemSo>();
            data.keyName = name;
            // Creating the item under the holder's point is enough for that holder to hold it, as
            // the mechanic test relies on.
            return EngineHost.Add<IngredientPickupItemObject>(EngineHost.Create(name, holder.GetParent()), ("ingredientPickupItemSo", data));
        }

        /// <summary>
        /// Key handler with nav buttons driving a character's move and turn through the controller.
        /// </summary>
        private static (Character, OldKeyDirectionInputHandler, Image[]) KeyRig(bool isometric = false, AtomicBehaviour rotateInput = null)
        {
            var character = Character();
            var nav = EngineHost.Create("nav");
            // One inactive image per direction; an image is shown while its direction is held, and
            // Pressed reads these by name.
            var pressed = new[] { "up", "down", "left", "right" }.Select(key => EngineHost.Add<Image>(EngineHost.Create(key, nav.transform, false))).ToArray();
            EngineHost.Add<NavButtons>(nav, ("navButtonArray", pressed.Select(image => new NavButtons.NavButtonStruct { buttonKey = image.name, selectedButtonImage = image }).ToArray()));
            var keys = EngineHost.Add<OldKeyDirectionInputHandler>(EngineHost.Create("keys"), ("navButtons", nav.GetComponent<NavButtons>()));
            // The rotate channel may be a different behaviour, which the missing-key test uses to
            // give it one without a direction variable.
            EngineHost.Add<PlayerInputMoveRotateController>(EngineHost.Create("controller"), ("inputMoveDirection", keys),
                ("inputRotateDirection", rotateInput ?? keys), ("output", character), ("isometricEnabled", isometric));
            return (character, keys, pressed);
        }

        /// <summary>
        /// Names of the nav images currently shown, in up, down, left, right order.
        /// </summary>
        private static string[] Pressed(Image[] images) => images.Where(image => image.gameObject.activeSelf).Select(image => image.name).ToArray();

        [Fact]
        public void KeysWalkAndTurnTheCharacterWithNavButtonsAndAnimator()
        {
            var (character, _, nav) = KeyRig();
            var animator = character.anim.animator;

            EngineHost.Hold(KeyCode.W);
            EngineHost.Run(1f);
            // Holding W for a second moves about 3.5 units along z, lights only up and sets the
            // animator's IsMoving.
            Near(new Vector3(0f, 0f, 3.5f), character.transform.position, 0.1f);
            Assert.Equal(new[] { "up" }, Pressed(nav));
            Assert.True(animator.GetBool(CharacterAnim.IsMoving));

            EngineHost.Hold();
            // Releasing the key clears the nav images and IsMoving within 0.1 s.
            EngineHost.Run(0.1f);
            Assert.Empty(Pressed(nav));
            Assert.False(animator.GetBool(CharacterAnim.IsMoving));

            var stopped = character.transform.position;
            EngineHost.Hold(KeyCode.D);
            EngineHost.Run(1f);
            Assert.Equal(new[] { "right" }, Pressed(nav));
            // D turns the character to face +x and walks it 3.5 units that way from where it
            // stopped.
            Near(Vector3.right, character.transform.forward);
            Near(stopped + new Vector3(3.5f, 0f, 0f), character.transform.position, 0.1f);
        }

        [Fact]
        public void IsometricKeysMoveAlongTheRotatedAxis()
        {
            var (character, _, _) = KeyRig(isometric: true);
            EngineHost.Hold(KeyCode.W);
            EngineHost.Run(1f);
            // In isometric mode W walks and faces along the diagonal between +x and +z, 0.7071 on
            // each axis once normalised.
            Near(new Vector3(0.7071f, 0f, 0.7071f), character.transform.position.normalized);
            Near(new Vector3(0.7071f, 0f, 0.7071f), character.transform.forward);
        }

        [Fact]
        public void MissingInputKeyIsLoggedAndOnlyThatChannelIsSkipped()
        {
            // A bare character lacks InputDirectionAsVector3, so the rotate channel logs an error
            // naming the key and the object's type and name.
            var rotateInput = Character("no input");
            var (character, _, _) = KeyRig(rotateInput: rotateInput);
            EngineHost.Hold(KeyCode.D);
            EngineHost.Run(1f);

            Assert.Contains("Debug.LogError Input Rotate Direction InputAPI [ InputDirectionAsVector3 ] not found in [ Game.Content.Character:no input ]", Output);
            // The move channel still works (x passes 3 after a second of D), while the facing
            // stays exactly +z.
            Assert.True(character.transform.position.x > 3f);
            Near(Vector3.forward, character.transform.forward, 0f);
        }

        [Fact]
        public void LeftWinsOverRightAndUpOverDown()
        {
            var (_, keys, nav) = KeyRig();
            // With all four keys held, left beats right and up beats down, giving (-1, 0, 1) with
            // only up and left lit.
            EngineHost.Hold(KeyCode.A, KeyCode.D, KeyCode.W, KeyCode.S);
            EngineHost.Frame();
            Assert.Equal(new Vector3(-1f, 0f, 1f), keys.Get<IAtomicVariable<Vector3>>(InputAPI.InputDirectionAsVector3).Value);
            Assert.Equal(new[] { "up", "left" }, Pressed(nav));
        }

        [Fact]
        public void MouseAimTurnsTowardTheFloorPointAndKeepsTheLastPointOverNothing()
        {
            var camera = EngineHost.Create("camera");
            camera.tag = "MainCamera";
            // The camera sits 10 above the origin looking straight down. The floor is a thin box
            // on layer 9 whose top is at y 0, and only that layer is ray cast.
            camera.transform.position = new Vector3(0f, 10f, 0f);
            camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            camera.AddComponent<Camera>();
            var floor = EngineHost.Create("floor");
            floor.layer = 9;
            EngineHost.Add<BoxCollider>(floor, ("size", new Vector3(10f, 0.1f, 10f)), ("center", new Vector3(0f, -0.05f, 0f)));
            var character = Character();
            var mouse = EngineHost.Add<OldMouseDirectionInputHandler>(EngineHost.Create("mouse"), ("rayCastLayerMask", (LayerMask)(1 << 9)));
            var keys = EngineHost.Add<OldKeyDirectionInputHandler>(EngineHost.Create("keys"));
            EngineHost.Add<PlayerInputMoveRotateController>(EngineHost.Create("controller"), ("inputMoveDirection", keys),
                ("inputRotateDirection", mouse), ("output", character));
            var aim = mouse.Get<IAtomicVariable<Vector3>>(InputAPI.InputDirectionAsVector3);

            // This mouse position is expected to hit the floor on the +x side, so both aim and
            // facing become +x.
            EngineHost.MousePosition = new Vector3(1200f, 540f, 0f);
            EngineHost.Run(1f);
            Near(Vector3.right, aim.Value, 0.001f);
            Near(Vector3.right, character.transform.forward);

            // Over a spot where the ray hits nothing on the mask, the aim keeps its last value.
            EngineHost.MousePosition = new Vector3(1920f, 1080f, 0f);
            EngineHost.Run(0.2f);
            Near(Vector3.right, aim.Value, 0.001f);
        }

        [Fact]
        public void FootstepsPlayWhileMovingThroughTheGameManager()
        {
            // The dotted name sets footstepClips inside the manager's sound field; one clip named
            // step is given.
            EngineHost.Add<GameManager>(EngineHost.Create("game"), ("sound.footstepClips", new[] { new AudioClip { name = "step" } }));
            var walker = Character("walker");
            Character("still");
            walker.core.MoveRotateTransform.MoveComponent.MoveDirection.Value = Vector3.forward;
            EngineHost.Run(1f);

            var steps = Output.Split('\n').Where(line => line.StartsWith("AudioSource.PlayClipAtPoint step")).ToArray();
            Assert.InRange(steps.Length, 3, 4);
            // Three or four steps are accepted in one second. The first is played 0.07 along z,
            // which is one 0.02 s frame at 3.5 units per second, so it comes on the first moving
            // frame.
            Assert.Equal("AudioSource.PlayClipAtPoint step (0.00, 0.00, 0.07) 1", steps[0]);
        }

        [Fact]
        public void NoGameManagerPlaysNoFootstep()
        {
            Character().core.MoveRotateTransform.MoveComponent.MoveDirection.Value = Vector3.forward;
            EngineHost.Run(1f);
            // Without a GameManager no footstep is played at all.
            Assert.DoesNotContain("PlayClipAtPoint", Output);
        }

        [Fact]
        public void FacingAnInteractableSelectsItAndTurningAwayDeselects()
        {
            var events = new List<string>();
            var enter = new AtomicEvent<IInteractComponent>();
            var exit = new AtomicEvent<IInteractComponent>();
            enter.Subscribe(target => events.Add("enter " + target.GetName()));
            exit.Subscribe(target => events.Add("exit " + target.GetName()));
            var highlight = EngineHost.Create("highlight", null, false);
            // The front table is 1.2 ahead and the right one 1.2 to the right, both at half
            // height; only the front one has a highlight.
            Table("front", new Vector3(0f, 0.5f, 1.2f), ("selectableGameObjects", new[] { highlight, null }));
            Table("right", new Vector3(1.2f, 0.5f, 0f));
            // Enter and exit events are placed on the character's interact component through
            // dotted field names.
            var character = Character("player", true, null, ("core.interactComponent.interactEnterEvent", enter), ("core.interactComponent.interactExitEvent", exit));

            EngineHost.Frame();
            Assert.True(highlight.activeSelf);
            character.transform.rotation = FacingRight;
            EngineHost.Frame();
            Assert.False(highlight.activeSelf);
            character.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            EngineHost.Frame();
            // Turning from front to right exits front before entering right; turning to face -z
            // exits right and enters nothing.
            Assert.Equal(new[] { "enter front", "exit front", "enter right", "exit right" }, events);
        }

        [Fact]
        public void InteractablesOnAnotherLayerOrBeyondReachAreNeverSelected()
        {
            var events = new List<string>();
            var enter = new AtomicEvent<IInteractComponent>();
            enter.Subscribe(target => events.Add(target.GetName()));
            // At 2 units ahead the table is beyond reach, while 1.2 is within it.
            Table("far", new Vector3(0f, 0.5f, 2f));
            Table("other layer", new Vector3(1.2f, 0.5f, 0f)).gameObject.layer = 0;
            var character = Character("player", true, null, ("core.interactComponent.interactEnterEvent", enter));

            EngineHost.Frame();
            character.transform.rotation = FacingRight;
            EngineHost.Frame();
            Assert.Empty(events);
        }

        [Fact]
        public void PrimaryInteractionPicksUpAndPutsDownBetweenHandsAndTables()
        {
            var log = new List<string>();
            // The character is created inactive so the hands holder can be added before it is
            // switched on.
            var character = Character("player", false);
            var hands = Holder(character.gameObject);
            character.gameObject.SetActive(true);
            var front = Table("front", new Vector3(0f, 0.5f, 1.2f), ("onInteractPrimary", Counted(log, "front")));
            var right = Table("right", new Vector3(1.2f, 0.5f, 0f), ("onInteractPrimary", Counted(log, "right")));
            var item = Ingredient(front.GetComponent<PickupComponent>());

            EngineHost.Frame();
            // The item moves from the front table to the hands and sits exactly at the hands'
            // point.
            character.InteractPrimaryHandler();
            Assert.Same(item, hands.GetPickupItemObject());
            Near(hands.GetParent().position, item.transform.position, 0f);
            Assert.Equal("tomato", ((IIngredientItem)hands.GetPickupItemObject()).GetIngredientPickupItemSo().keyName);

            // Held items follow the character: moving it back by 1 brings the item to (0, 0.5,
            // -1).
            character.transform.position = new Vector3(0f, 0f, -1f);
            Near(new Vector3(0f, 0.5f, -1f), item.transform.position);
            character.transform.position = Vector3.zero;
            character.transform.rotation = FacingRight;
            EngineHost.Frame();
            // Facing the empty right table, the same call puts the item down there.
            character.InteractPrimaryHandler();
            Assert.Same(item, right.GetComponent<PickupComponent>().GetPickupItemObject());
            Assert.Null(hands.GetPickupItemObject());

            character.transform.rotation = Quaternion.identity;
            EngineHost.Frame();
            // Facing the front table with empty hands and an empty table moves nothing, yet the
            // table's onInteractPrimary still fires, giving front, right, front.
            character.InteractPrimaryHandler();
            Assert.Null(hands.GetPickupItemObject());
            Assert.Equal(new[] { "front", "right", "front" }, log);
        }

        [Fact]
        public void PickupMechanicMovesOnlyFromAFullSideToAnEmptyOne()
        {
            var first = Holder(EngineHost.Create("first"));
            var second = Holder(EngineHost.Create("second"));
            var mechanic = new PickupMechanic();
            var item = Ingredient(second);

            // The item moves from the full side to the empty one, in either direction.
            mechanic.PickupMechanicInteract(first, second);
            Assert.Same(item, first.GetPickupItemObject());
            mechanic.PickupMechanicInteract(first, second);
            Assert.Same(item, second.GetPickupItemObject());

            var other = Ingredient(first, "cheese");
            // When both sides hold something, nothing moves.
            mechanic.PickupMechanicInteract(first, second);
            Assert.Same(other, first.GetPickupItemObject());
            Assert.Same(item, second.GetPickupItemObject());

            var cauldronData = ScriptableObject.CreateInstance<CauldronPickupItemSo>();
            // The cauldron object returns the data object it was given.
            var cauldron = EngineHost.Add<CauldronPickupItemObject>(EngineHost.Create("cauldron"), ("cauldronPickupItemSo", cauldronData));
            Assert.Same(cauldronData, cauldron.GetCauldronPickupItemSo());
        }

        [Fact]
        public void SecondaryInteractionPushesARigidbodyFromTheOwnerAndDrawsTheLine()
        {
            var log = new List<string>();
            var crate = EngineHost.Create("crate", null, false);
            var body = crate.AddComponent<Rigidbody>();
            crate.transform.position = new Vector3(1f, 0.5f, 1.2f);
            crate.layer = InteractLayer;
            crate.AddComponent<BoxCollider>();
            // Setting debugEnabled on the crate's interact component makes the push draw a debug
            // line.
            EngineHost.Add<TableInteract>(crate, ("onInteractSecondary", Counted(log, "crate")), ("debugComponent.debugEnabled", true));
            crate.SetActive(true);
            Table("wall", new Vector3(1f, 0.5f, -1.2f), ("onInteractSecondary", Counted(log, "wall")));
            var character = Character();
            character.transform.position = new Vector3(1f, 0f, 0f);

            // 0.04 s of frames lets the character select the crate ahead before the handler runs.
            EngineHost.Run(0.04f);
            character.InteractSecondaryHandler();
            // The crate is pushed with velocity (0, 5, 7). The line runs from the character at (1,
            // 0, 0) to that position plus the velocity, (1, 5, 7).
            Near(new Vector3(0f, 5f, 7f), body.velocity, 0.001f);
            Assert.Contains("Debug.DrawLine (1.00, 0.00, 0.00) (1.00, 5.00, 7.00)", Output);

            // Facing -z selects the wall at z -1.2, so only the wall's secondary event fires.
            character.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            EngineHost.Run(0.04f);
            character.InteractSecondaryHandler();
            Assert.Equal(new[] { "crate", "wall" }, log);
        }

        [Fact]
        public void KeyButtonFiresOnceOnPressAndHighlightsWhileHeld()
        {
            var log = new List<string>();
            var selected = EngineHost.Add<Image>(EngineHost.Create("selected"));
            var navButton = EngineHost.Add<NavButton>(EngineHost.Create("nav", null, false), ("selectedButtonImage", selected));
            var key = EngineHost.Add<OldKeyButtonInputHandler>(EngineHost.Create("E"), ("keyCode", KeyCode.E), ("navButton", navButton), ("onKeyDown", Counted(log, "event")));
            // With no keyCode set, this handler reacts to any key, so E and later Q each log any
            // once.
            var anyKey = EngineHost.Add<OldKeyButtonInputHandler>(EngineHost.Create("any"), ("onKeyDown", Counted(log, "any")));
            // The C# event fires after the UnityEvent, as the order event, E shows.
            key.OnKeyDown += (_, _) => log.Add("E");

            EngineHost.Hold(KeyCode.E);
            // Holding for 0.1 s logs the press once, not on every frame.
            EngineHost.Run(0.1f);
            Assert.True(navButton.gameObject.activeSelf && selected.gameObject.activeSelf);
            Assert.True(key.IsKeyPressed());
            Assert.False(anyKey.IsKeyPressed());
            // Switching from E to Q releases E, hiding its highlight, and counts as a new any-key
            // press.
            EngineHost.Hold(KeyCode.Q);
            EngineHost.Frame();
            Assert.False(selected.gameObject.activeSelf);
            Assert.Equal(new[] { "event", "E", "any", "any" }, log);

            // An inactive handler ignores input and reports not pressed.
            key.gameObject.SetActive(false);
            EngineHost.Hold(KeyCode.E);
            EngineHost.Frame();
            Assert.False(key.IsKeyPressed());
        }

        [Fact]
        public void MouseButtonReportsDownAndUpAndPicksUpWhenWiredToTheCharacter()
        {
            var log = new List<string>();
            var character = Character("player", false);
            var hands = Holder(character.gameObject);
            character.gameObject.SetActive(true);
            var item = Ingredient(Table("front", new Vector3(0f, 0.5f, 1.2f)).GetComponent<PickupComponent>());
            var onButtonDown = Counted(log, "down");
            // The down event also runs the character's primary interaction, so a click picks up
            // the item in front.
            onButtonDown.AddListener(_ => character.InteractPrimaryHandler());
            var mouse = EngineHost.Add<OldMouseButtonInputHandler>(EngineHost.Create("mouse"), ("onButtonDown", onButtonDown), ("onButtonUp", Counted(log, "up")));
            mouse.OnButtonUp += (_, _) => log.Add("Up");

            // A first frame lets the character select the table before the button goes down.
            EngineHost.Frame();
            EngineHost.Hold(KeyCode.Mouse0);
            EngineHost.Run(0.1f);
            Assert.True(mouse.IsButtonPressed());
            Assert.Same(item, hands.GetPickupItemObject());
            EngineHost.Hold();
            EngineHost.Frame();
            // On release the UnityEvent fires before the C# event.
            Assert.Equal(new[] { "down", "up", "Up" }, log);

            mouse.gameObject.SetActive(false);
            EngineHost.Hold(KeyCode.Mouse0);
            EngineHost.Frame();
            Assert.False(mouse.IsButtonPressed());
        }

        [Fact]
        public void InteractAnimationSetsTheTriggerAndOnlyTheLowercaseEventFiresOnInteract()
        {
            var log = new List<string>();
            var model = EngineHost.Create("model");
            var animator = model.AddComponent<Animator>();
            var dispatcher = model.AddComponent<AnimatorDispatcher>();
            var anim = EngineHost.Add<InteractAnimComponent>(EngineHost.Create("anim"), ("animator", animator),
                ("animatorDispatcher", dispatcher), ("onInteract", Counted(log, "interact")));

            anim.SetTriggerInteract();
            Assert.True(animator.GetBool("Interact"));
            // Only the lower-case interact event counts; the capitalised one is ignored.
            dispatcher.ReceiveAnimEvent("Interact");
            dispatcher.ReceiveAnimEvent("interact");
            Assert.Single(log);

            // Once the component is destroyed, later events no longer reach it.
            UnityEngine.Object.Destroy(anim);
            dispatcher.ReceiveAnimEvent("interact");
            Assert.Single(log);
        }

        [Fact]
        public void LatestGameManagerBecomesTheInstanceAndDestroysTheEarlierOne()
        {
            var clips = new[] { new AudioClip { name = "step" } };
            var first = EngineHost.Add<GameManager>(EngineHost.Create("first"), ("sound.footstepClips", clips));
            Assert.Same(first, GameManager.Instance);
            var second = EngineHost.Add<GameManager>(EngineHost.Create("second"), ("sound.footstepClips", clips));

            Assert.Same(second, GameManager.Instance);
            // The earlier manager compares equal to null once destroyed, as destroyed Unity
            // objects do, yet its GameObject still has a Transform, so only the component went
            // away.
            Assert.True(first == null);
            Assert.NotNull(first.gameObject.GetComponent<Transform>());
            // The current instance's sound plays the clip at the given point.
            GameManager.Instance.Sound.PlaySoundFootsteps(Vector3.one);
            Assert.Contains("AudioSource.PlayClipAtPoint step (1.00, 1.00, 1.00) 1", Output);
        }
    }
}
