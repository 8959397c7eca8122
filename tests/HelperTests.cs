/*
 * Tests the small scene helpers by building objects with EngineHost and driving them with Frame,
 * Run, Hold or SendMessage. Depending on the helper, a test then checks object activity, an event
 * log, a transform, or the lines the engine stubs write to standard output. The helpers react to
 * Awake, OnEnable, contacts, timed schedules and mouse drags, and in every case the test pins down
 * their order and timing. Show, hide and toggle share one target array so each step starts from
 * the state the previous one left.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Content;
using Game.Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public sealed class HelperTests : SceneTest
    {
        [Fact]
        public void ShowHideAndToggleRunOnAwakeOrByCallSkippingUnassignedEntries()
        {
            var (a, b) = (EngineHost.Create("a", null, false), EngineHost.Create("b"));
            // The null in the middle checks that each helper skips unassigned entries rather than
            // failing on them.
            var targets = new[] { a, null, b };
            // With runOnAwake set, the show runs as soon as the component is added, turning on the
            // inactive a.
            EngineHost.Add<ShowGameObjects>(EngineHost.Create("show"), ("gameObjects", targets), ("runOnAwake", true));
            Assert.True(a.activeSelf && b.activeSelf);
            var hide = EngineHost.Add<HideGameObjects>(EngineHost.Create("hide"), ("gameObjects", targets));
            // Without runOnAwake nothing is hidden until HideGameObjectsAction is called.
            Assert.True(a.activeSelf);
            hide.HideGameObjectsAction();
            Assert.False(a.activeSelf || b.activeSelf);
            // b is switched back on so the toggle moves a and b in opposite directions: a off to
            // on, b on to off.
            b.SetActive(true);
            EngineHost.Add<ToggleGameObjects>(EngineHost.Create("toggle"), ("gameObjects", targets), ("runOnAwake", true));
            Assert.True(a.activeSelf && !b.activeSelf);
        }

        [Fact]
        public void AwakeFiresOnceEnableEveryTimeAndHideInEditorOnlyInTheEditor()
        {
            var log = new List<string>();
            var go = EngineHost.Create("events");
            EngineHost.Add<AwakeComponent>(go, ("onAwake", Counted(log, "awake")));
            EngineHost.Add<EnableComponent>(go, ("onEnable", Counted(log, "enable")));
            // Deactivating and reactivating fires enable again but not awake, giving awake,
            // enable, enable.
            go.SetActive(false);
            go.SetActive(true);
            Assert.Equal(new[] { "awake", "enable", "enable" }, log);

            var hidden = EngineHost.Create("hidden");
            // Outside the editor the component leaves its targets as they are.
            EngineHost.Add<HideInEditorComponent>(EngineHost.Create("player"), ("hideGameObjects", new[] { hidden, null }));
            Assert.True(hidden.activeSelf);
            // Once the host reports the editor, a newly added component hides its targets at once.
            EngineHost.IsEditor = true;
            EngineHost.Add<HideInEditorComponent>(EngineHost.Create("editor"), ("hideGameObjects", new[] { hidden, null }));
            Assert.False(hidden.activeSelf);
        }

        [Fact]
        public void ContactsShowTheSelectableOnEnterAndHideItOnExit()
        {
            var selectable = EngineHost.Create("selectable", null, false);
            var other = EngineHost.Create("other").AddComponent<BoxCollider>();
            var trigger = EngineHost.Add<TriggerSelectableComponent>(EngineHost.Create("trigger"), ("selectable", selectable.transform));
            // SendMessage calls the physics callbacks by name; the collider is only the other
            // party of the contact.
            trigger.SendMessage("OnTriggerEnter", other);
            Assert.True(selectable.activeSelf);
            trigger.SendMessage("OnTriggerExit", other);
            Assert.False(selectable.activeSelf);

            var body = EngineHost.Add<ColliderSelectableComponent>(EngineHost.Create("body"), ("selectable", selectable.transform));
            // Collision contacts show and hide the selectable just as trigger contacts do.
            body.SendMessage("OnCollisionEnter", new Collision());
            Assert.True(selectable.activeSelf);
            body.SendMessage("OnCollisionExit", new Collision());
            Assert.False(selectable.activeSelf);
        }

        [Fact]
        public void DispatchersHandContactsToSubscribersAndDropThemWithNone()
        {
            var log = new List<object>();
            var (other, collision) = (EngineHost.Create("other").AddComponent<BoxCollider>(), new Collision());
            var trigger = EngineHost.Create("trigger").AddComponent<TriggerDispatcherComponent>();
            var body = EngineHost.Create("body").AddComponent<ColliderDispatcherComponent>();
            // These contacts happen before anyone subscribes and are dropped, so the log only gets
            // the two later ones.
            trigger.SendMessage("OnTriggerEnter", other);
            body.SendMessage("OnCollisionEnter", collision);

            trigger.OnEnter += log.Add;
            trigger.OnExit += log.Add;
            body.OnEnter += log.Add;
            body.OnExit += log.Add;
            trigger.SendMessage("OnTriggerEnter", other);
            body.SendMessage("OnCollisionExit", collision);
            // Each event hands over the contact itself: the collider for the trigger, the
            // Collision for the body.
            Assert.Equal(new object[] { other, collision }, log);
        }

        [Fact]
        public void LightTakesAGivenColourOnTheFirstFrameThenANewPickEachInterval()
        {
            var light = EngineHost.Create("light").AddComponent<Light>();
            var colors = new[] { Color.red, Color.green, Color.blue };
            EngineHost.Add<LightBlinkingColor>(EngineHost.Create("blink"), ("lightRef", light), ("colors", colors));
            var changes = new List<int>();
            // The colour is sampled before each of 30 frames and compared after it, to record the
            // frames on which it changed.
            for (var frame = 1; frame <= 30; frame++)
            {
                var before = light.color;
                EngineHost.Frame();
                if (!before.Equals(light.color)) changes.Add(frame);
            }

            Assert.Contains(light.color, colors);
            // The first frame already sets a colour, and every later change lands on a frame where
            // frame % 3 is 1 (1, 4, 7 and so on). A repeated pick of the same colour shows as a
            // gap, never as an off-schedule change.
            Assert.Equal(1, changes[0]);
            Assert.True(changes.Count > 3);
            Assert.All(changes, frame => Assert.Equal(1, frame % 3));
        }

        [Fact]
        public void StickManLoopSetsItsParametersOnScheduleAndARestartReplacesIt()
        {
            var animator = EngineHost.Create("stick man").AddComponent<Animator>();
            var stickMan = EngineHost.Add<StickManAnim>(animator.gameObject, ("animatorRef", animator), ("playOnAwake", true));
            var events = new List<string>();
            // playOnAwake starts the loop at once, so IsMoving is already true before any frame
            // runs.
            var moving = animator.GetBool("IsMoving");
            Assert.True(moving);

            void Play(float seconds)
            {
                // The frame count is seconds / 0.02 rounded to the nearest whole number:
                // Play(10.5f) runs frames 0 through 524, which is 525 frames.
                for (var frame = 0; frame < seconds / 0.02f - 0.5f; frame++)
                {
                    EngineHost.Frame();
                    // Each trigger seen is logged with the current time and then reset, so it is
                    // counted once rather than on every later frame.
                    foreach (var trigger in new[] { "Shoot", "TakeDamage", "Death" }.Where(animator.GetBool))
                    {
                        events.Add($"{trigger}@{Time.time:F2}");
                        animator.ResetTrigger(Animator.StringToHash(trigger));
                    }
                    // IsMoving is logged only when it changes; moving tracks the last value seen.
                    if (moving != animator.GetBool("IsMoving")) events.Add($"IsMoving={moving = !moving}@{Time.time:F2}");
                }
            }

            Play(10.5f);
            // Three shots half a second apart from 2 s, three hits from 5 s, death and a stop at 8
            // s, and moving again at 10 s.
            Assert.Equal(new[] { "Shoot@2.00", "Shoot@2.50", "Shoot@3.00", "TakeDamage@5.00", "TakeDamage@5.50", "TakeDamage@6.00",
                "Death@8.00", "IsMoving=False@8.00", "IsMoving=True@10.00" }, events);
            events.Clear();
            // Restarting at 10.5 s begins a fresh schedule, whose first shot comes 2 s later at
            // 12.50. No event from the earlier loop may appear in the next 2.1 s.
            stickMan.StartStickManAnimLoop();
            Play(2.1f);
            Assert.Equal(new[] { "Shoot@12.50" }, events);
        }

        [Fact]
        public void RunnerMovesForwardWhileHeldTurnsByDragWithinItsClampsAndEasesBack()
        {
            var runner = EngineHost.Add<OldMouseRunnerMechanic>(EngineHost.Create("runner")).transform;
            EngineHost.MousePosition = new Vector3(100f, 0f, 0f);
            // With Mouse1 held, the first frame moves the runner 0.1 along z; a 30 pixel drag to
            // the right then turns it by 30 degrees.
            EngineHost.Hold(KeyCode.Mouse1);
            EngineHost.Frame();
            Near(new Vector3(0f, 0f, 0.1f), runner.position, 0.001f);
            EngineHost.MousePosition = new Vector3(130f, 0f, 0f);
            EngineHost.Frame();
            Assert.Equal(30f, runner.eulerAngles.y, 3);
            // A large drag is clamped at 70 degrees of turn.
            EngineHost.MousePosition = new Vector3(400f, 0f, 0f);
            EngineHost.Run(2f);
            Assert.Equal(70f, runner.eulerAngles.y, 3);
            Assert.Equal(2f, runner.position.x);

            // After release, the angle eases back to 20 degrees within 0.1 s and to 0 after
            // another 0.1 s.
            EngineHost.Hold();
            EngineHost.Run(0.1f);
            Assert.Equal(20f, runner.eulerAngles.y, 2);
            EngineHost.Run(0.1f);
            Assert.Equal(0f, runner.eulerAngles.y);
        }

        [Fact]
        public void GizmosDrawTheAxesAndTheLookRayOnlyWithDebugEnabled()
        {
            var axis = EngineHost.Add<DrawLineAxis>(EngineHost.Create("axis"));
            axis.transform.position = new Vector3(1f, 2f, 3f);
            axis.SendMessage("OnDrawGizmos");
            // Three rays of length 2, along z, y and x, coloured blue, green and red, each lasting
            // 0.1 s and written in that order.
            Assert.Equal("Debug.DrawRay (1.00, 2.00, 3.00) (0.00, 0.00, 2.00) RGBA(0.000, 0.000, 1.000, 1.000) 0.1\n" +
                         "Debug.DrawRay (1.00, 2.00, 3.00) (0.00, 2.00, 0.00) RGBA(0.000, 1.000, 0.000, 1.000) 0.1\n" +
                         "Debug.DrawRay (1.00, 2.00, 3.00) (2.00, 0.00, 0.00) RGBA(1.000, 0.000, 0.000, 1.000) 0.1\n", Output);

            // Only the character with debugEnabled draws. Its red look ray starts half a unit up,
            // and with the three axis rays already written that makes four DrawRay lines.
            Character("quiet");
            Character("debug", true, null, ("core.debugComponent.debugEnabled", true));
            EngineHost.Frame();
            Assert.Equal(4, Output.Split('\n').Count(line => line.StartsWith("Debug.DrawRay")));
            Assert.Contains("Debug.DrawRay (0.00, 0.50, 0.00) (0.00, 0.00, 1.00) RGBA(1.000, 0.000, 0.000, 1.000) 0.1", Output);
        }
    }
}
