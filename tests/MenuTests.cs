/*
 * Checks the menu and loading UI. MenuMenu fills a container from a MenuItem template and responds
 * to pointer events. MainMenuHandler sets the cursor and the time scale, opens a URL and quits.
 * SceneLoaderComponent loads a scene through the stub SceneManager, reporting progress that a
 * ProgressBarComponent shows only strictly between 0 and 1. The loader tests rely on the stub
 * AsyncOperation, whose progress climbs a tenth per frame to 0.9 and whose scene becomes active
 * only once activation is allowed.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Engine;
using Game.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public sealed class MenuTests : SceneTest
    {
        private static MenuItem MenuItemPrefab()
        {
            // The template hangs under an inactive root, apart from the container whose children
            // the tests count.
            var item = EngineHost.Create("item", EngineHost.Create("prefabs", null, false).transform);
            return EngineHost.Add<MenuItem>(item, ("itemImage", EngineHost.Add<Image>(EngineHost.Create("image", item.transform))),
                ("selectedItemImage", EngineHost.Add<Image>(EngineHost.Create("selected", item.transform))),
                ("titleText", EngineHost.Add<TextMeshProUGUI>(EngineHost.Create("title", item.transform))));
        }

        private static MenuItems Container()
        {
            var container = EngineHost.Create("container");
            container.AddComponent<VerticalLayoutGroup>();
            return container.AddComponent<MenuItems>();
        }

        /// <summary>
        /// An item counts as selected only when its selected image is on and its plain image is
        /// off.
        /// </summary>
        private static bool[] Selected(MenuItem[] items) =>
            items.Select(item => item.selectedItemImage.gameObject.activeSelf && !item.itemImage.gameObject.activeSelf).ToArray();

        private static (ProgressBarComponent, ProgressBar) Bar()
        {
            var go = EngineHost.Create("bar");
            var view = EngineHost.Add<ProgressBar>(go, ("backgroundImage", EngineHost.Add<Image>(EngineHost.Create("background", go.transform))),
                ("progressImage", EngineHost.Add<Image>(EngineHost.Create("progress", go.transform))));
            return (EngineHost.Add<ProgressBarComponent>(EngineHost.Create("component"), ("progressBar", view)), view);
        }

        [Fact]
        public void MenuBuildsItsItemsSelectsOnPointAndClicksInOrder()
        {
            var log = new List<string>();
            // Each entry's key, upper-case title and sprite name come from the same word, so the
            // checks can tell which entry built which item.
            var entries = new[] { "play", "site", "quit" }.Select(key => new MenuMenu.MenuItemStruct
            {
                menuKey = key, menuTitle = key.ToUpper(), item = new Sprite { name = key }, onClick = Counted(log, key),
            }).ToArray();
            var container = Container();
            var menu = EngineHost.Add<MenuMenu>(EngineHost.Create("menu"), ("containerMenuItems", container),
                ("menuItemPrefab", MenuItemPrefab()), ("menuItemArray", entries));
            menu.onClickAsMenuKey.AddListener(key => log.Add("key " + key));

            var items = container.GetComponentsInChildren<MenuItem>();
            Assert.Equal(new[] { "PLAY", "SITE", "QUIT" }, items.Select(item => item.titleText.text));
            Assert.Equal(new[] { "play", "site", "quit" }, items.Select(item => item.itemImage.sprite.name));
            // Default colours: white item image, red selected image, black title.
            Assert.Equal((Color.white, Color.red, Color.black), (items[0].itemImage.color, items[0].selectedItemImage.color, items[0].titleText.color));
            Assert.NotNull(container.GetLayoutGroup());
            // The first item starts out selected.
            Assert.Equal(new[] { true, false, false }, Selected(items));

            // Pointing at an item moves the selection to that item alone.
            items[1].OnPointerEnter(new PointerEventData());
            Assert.Equal(new[] { false, true, false }, Selected(items));
            items[2].OnPointerClick(new PointerEventData());
            // A click fires the entry's own onClick first, then onClickAsMenuKey with its key.
            Assert.Equal(new[] { "quit", "key quit" }, log);

            var empty = Container();
            // With no menuItemArray the container stays empty.
            EngineHost.Add<MenuMenu>(EngineHost.Create("empty menu"), ("containerMenuItems", empty), ("menuItemPrefab", MenuItemPrefab()));
            Assert.Empty(empty.GetComponentsInChildren<MenuItem>());
        }

        [Fact]
        public void MenuActionsOpenUrlsSetTheCursorPauseAndQuit()
        {
            var handler = EngineHost.Add<MainMenuHandler>(EngineHost.Create("handler"));
            var character = Character();
            character.core.MoveRotateTransform.MoveComponent.MoveDirection.Value = Vector3.forward;

            // The stub only writes the URL as a line, which the last check reads.
            handler.MainMenuOpenUrl("https://example.org/kitchen?menu=1");
            handler.MainMenuCursorHideHandler();
            Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
            handler.MainMenuCursorShowHandler();
            Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));

            // The pause keeps a moving character in place for a whole second; play then restores
            // speed, giving 3.5 units in the next second.
            handler.MainMenuTimeScalePauseHandler();
            EngineHost.Run(1f);
            Near(Vector3.zero, character.transform.position, 0f);
            handler.MainMenuTimeScalePlayHandler();
            EngineHost.Run(1f);
            Near(new Vector3(0f, 0f, 3.5f), character.transform.position);

            handler.MainMenuQuitHandler();
            // Both calls appear as consecutive lines in the order they were made.
            Assert.Contains("Application.OpenURL https://example.org/kitchen?menu=1\nApplication.Quit\n", Output);
        }

        [Fact]
        public void LoaderReportsRisingProgressWaitsItsTimesThenFinishesAndActivates()
        {
            var log = new List<string>();
            var progress = new List<float>();
            var (bar, view) = Bar();
            var onProgress = new FloatUnityEvent();
            // The listeners record every reported value and pass it on to the bar.
            onProgress.AddListener(progress.Add);
            onProgress.AddListener(value => bar.ProgressVolume = value);
            var loader = EngineHost.Add<SceneLoaderComponent>(EngineHost.Create("loader"), ("sceneName", "Kitchen"),
                ("onStartLoadingScene", Counted(log, "start")), ("onProgressLoadingScene", onProgress),
                ("onFinishLoadingScene", Counted(log, "finish")), ("loadingMinimumTime", 1f), ("loadingWaitAfterComplete", 0.5f));

            // Activating before any load has begun changes nothing; the active scene name stays
            // empty.
            loader.SceneLoaderActivateHandler();
            EngineHost.Frame();
            Assert.Equal("", SceneManager.GetActiveScene().name);

            loader.SceneLoaderStartHandler();
            // A second start must not begin a second load: only one start is logged.
            loader.SceneLoaderStartHandler();
            // The cursor is locked and hidden for the duration of the load.
            Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
            EngineHost.Run(0.1f);
            Assert.True(view.gameObject.activeSelf && view.progressImage.fillAmount is > 0f and < 1f);
            EngineHost.Run(0.8f);
            // At 0.9 s the 1 s minimum time is not over, so progress is still below 1.
            Assert.True(progress.Last() < 1f);
            EngineHost.Run(0.2f);
            // By 1.1 s progress has reached 1, which hides the bar, but finish still waits for
            // loadingWaitAfterComplete.
            Assert.Equal(1f, progress.Last());
            Assert.False(view.gameObject.activeSelf);
            Assert.Equal(new[] { "start" }, log);
            EngineHost.Run(0.5f);

            // After the extra 0.5 s, finish is logged, the cursor is back and the scene is active.
            Assert.Equal(new[] { "start", "finish" }, log);
            Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
            Assert.Equal("Kitchen", SceneManager.GetActiveScene().name);
            // Progress never went down and started at 0.
            Assert.Equal(progress.OrderBy(value => value), progress);
            Assert.Equal(0f, progress[0]);
        }

        [Fact]
        public void WithoutAutoActivateTheLoadedSceneWaitsForTheActivateHandler()
        {
            var log = new List<string>();
            var loader = EngineHost.Add<SceneLoaderComponent>(EngineHost.Create("loader"), ("sceneName", "Kitchen"),
                ("onFinishLoadingScene", Counted(log, "finish")), ("loadingMinimumTime", 0f), ("loadingWaitAfterComplete", 0f), ("loadingAutoActivate", false));

            loader.SceneLoaderStartHandler();
            EngineHost.Run(0.3f);
            // With auto activation off, the load still reports finish, but the operation stays at
            // 0.9 and the scene is not made active.
            Assert.Equal(new[] { "finish" }, log);
            Assert.Equal("", SceneManager.GetActiveScene().name);
            // Allowing activation lets the held operation complete on the next frame, which makes
            // its scene the active one.
            loader.SceneLoaderActivateHandler();
            EngineHost.Frame();
            Assert.Equal("Kitchen", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void LoaderTimesCountTheFrameTimeNotTheFixedStep()
        {
            var log = new List<string>();
            var loader = EngineHost.Add<SceneLoaderComponent>(EngineHost.Create("loader"), ("sceneName", "Kitchen"),
                ("onFinishLoadingScene", Counted(log, "finish")), ("loadingMinimumTime", 0f), ("loadingWaitAfterComplete", 1f));

            loader.SceneLoaderStartHandler();
            // The second argument sets a 0.25 s frame step; per the test's name the 1 s wait
            // counts frame time, not the fixed step, so finish must arrive within 4 s.
            EngineHost.Run(4f, 0.25f);
            Assert.Equal(new[] { "finish" }, log);
        }

        [Fact]
        public void ProgressBarTakesItsColoursOnAwakeAndShowsOnlyBetweenItsEdges()
        {
            var (component, view) = Bar();
            // Awake colours the background gray and the fill red, and hides the bar.
            Assert.Equal((Color.gray, Color.red), (view.backgroundImage.color, view.progressImage.color));
            Assert.False(view.gameObject.activeSelf);

            component.ProgressVolume = 0.5f;
            Assert.True(view.gameObject.activeSelf);
            Assert.Equal(0.5f, view.progressImage.fillAmount);
            // A value of 0 hides the bar.
            component.ProgressVolume = 0f;
            Assert.False(view.gameObject.activeSelf);
            component.ProgressVolume = 0.5f;
            // A value of 1 hides the bar too, yet still sets the fill to 1.
            component.ProgressVolume = 1f;
            Assert.False(view.gameObject.activeSelf);
            Assert.Equal(1f, view.progressImage.fillAmount);
        }
    }
}
