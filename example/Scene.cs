// The scenes a Unity project would hold, built from the real classes: Boot (managers, prefabs), MainMenu and the levels.
using System;
using System.Collections.Generic;
using System.Reflection;
using AlvoLor.Billing;
using AlvoLor.Gameplay.GameType;
using AlvoLor.Networking.StateSyncing;
using AlvoLor.UI;
using AlvoLor.UI.Menus;
using AlvoLor.VR;
using AlvoLor.World;
using AlvoLor.World.Actors.Pawns;
using AlvoLor.World.Actors.Pawns.Vehicles.Cars.Default.Components;
using AlvoLor.World.Controlling;
using Derby.Actors.Cars;
using Derby.Gameplay.GameModes;
using Derby.UI;
using Derby.UI.Components;
using Derby.UI.HudParts;
using Derby.UI.Menus;
using Derby.UI.Menus.VR;
using Derby.VR;
using Derby.VR.UI;
using Derby.VR.UI.Menus;
using DerbyBase.Gameplay;
using DerbyBase.Gameplay.GameModes.Deathmatch.Menus;
using DerbyBase.Gameplay.GameModes.Tutorial;
using DerbyBase.Player;
using DerbyBase.Tutorial;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Example
{
    public static class Scene
    {
        /// <summary>
        /// Level names: Host registers each as a scene and BuildBoot adds each to the level
        /// rotation.
        /// </summary>
        public static readonly string[] Levels = { "Arena", "Quarry" };
        /// <summary>
        /// Field types Fill never creates, subclasses included, so menus, windows, pawns, game
        /// modes, cameras and audio sources are left for wiring by hand.
        /// </summary>
        private static readonly Type[] Skipped = { typeof(Menu), typeof(Window), typeof(Pawn), typeof(GameMode), typeof(Camera), typeof(AudioSource) };
        /// <summary>
        /// BuildBoot makes one prefab for each name, in this order, from the Menu subclass with
        /// that name in MainMenu's assembly.
        /// </summary>
        private static readonly string[] MenuNames = ("TitleScreenMenu ChangeNameMenu VrGogglesMenu VrMainMenu VrDerbyLobbyMenu MainMenu GarageMenu VrHostMenu " +
            "OnlineMatchMenu JoinFriendMatchMenu PlayerProfileMenu OptionsMenu MessageBox VrMessageBox VrDashboardHud VrPauseMenu VrDeathCamMenu " +
            "DerbyMatchResultMenu VrResultMenu DeathmatchResultMenu").Split(' ');
        /// <summary>
        /// Inactive root kept across scene loads, so templates built under it stay inactive in the
        /// scene.
        /// </summary>
        private static Transform prefabs;
        /// <summary>
        /// Built menu prefabs, also handed to the menu manager as MenuPrefabs; Prefab&lt;T&gt;
        /// searches this list, so BuildBoot must fill it first.
        /// </summary>
        private static List<Menu> menus;

        public static void BuildBoot()
        {
            prefabs = Compose("Prefabs", null, 0).transform;
            prefabs.gameObject.SetActive(false);
            UnityEngine.Object.DontDestroyOnLoad(prefabs.gameObject);
            VrDerbyMenuManager menuManager = Make<VrDerbyMenuManager>("MenuManager", null);
            menuManager.MainWindowPrefab = Panel<Window>("MainWindow", prefabs);
            menuManager.MenuPrefabs = menus = new List<Menu>();
            foreach (string menuName in MenuNames)
            {
                Type type = Array.Find(typeof(MainMenu).Assembly.GetTypes(), t => t.Name == menuName && typeof(Menu).IsAssignableFrom(t));
                // Depth 0 lets Fill build the menu's public component fields as child objects.
                Menu menu = (Menu)Compose(type.Name, prefabs, 0, type).GetComponent(type);
                // A menu that got no Text from Fill gets a Title child showing its class name.
                if (menu.GetComponentInChildren<Text>() == null)
                    Make<Text>("Title", menu.transform).text = type.Name;
                menus.Add(menu);
            }
            DerbyMatchResultMenu result = Prefab<DerbyMatchResultMenu>();
            result.LobbyButton.Text.text = "Lobby";
            // Fill made these buttons as separate children of their menu; they are re-parented
            // under the container each menu lays out.
            foreach (Button button in new Button[] { result.QuitButton, result.LobbyButton, result.FindNewMatchButton })
                button.transform.SetParent(result.ButtonsRoot);
            result.Exclude = new[] { (RectTransform)result.ArrowLeft.transform, (RectTransform)result.ArrowRight.transform, result.ButtonsRoot };
            VrMainMenu vrMainMenu = Prefab<VrMainMenu>();
            vrMainMenu.QuickMatchOnlineButton.transform.SetParent(vrMainMenu.ButtonsRoot);
            vrMainMenu.QuickMatchOfflineButton.transform.SetParent(vrMainMenu.ButtonsRoot);
            MainMenu mainMenu = Prefab<MainMenu>();
            mainMenu.HostFriendMatchButton.transform.SetParent(mainMenu.FriendButtonsMenu.Content);
            mainMenu.JoinFriendMatchButton.transform.SetParent(mainMenu.FriendButtonsMenu.Content);
            mainMenu.FriendButtonsMenu.Content.gameObject.SetActive(false);
            Prefab<MainMenu>().RemoveAdsProduct = new Product { Id = "remove_ads", name = "Remove Ads" };
            Prefab<MainMenu>().TestProduct = new Product { Id = "test_product", name = "Test Product" };

            VrDerbyUiManager ui = Make<VrDerbyUiManager>("UiManager", null);
            ui.DashboardWindowPrefab = Panel<Window>("DashboardWindow", prefabs);
            ui.DashboardHudWindowPrefab = Panel<Window>("DashboardHudWindow", prefabs);
            ui.FaceWindowPrefab = Panel<Window>("FaceWindow", prefabs);
            Make<DerbyVrManager>("VrManager", null);
            TutorialManager tutorial = Make<TutorialManager>("TutorialManager", null);
            // The tutorial window hangs under the manager rather than the inactive prefab root, so
            // it lives in the scene.
            tutorial.Window = Panel<Window>("TutorialWindow", tutorial.transform);
            tutorial.PointerPrefab = Make<TutorialPointer>("TutorialPointer", prefabs);
            DerbyGameTypeManager gameTypes = Make<DerbyGameTypeManager>("GameTypeManager", null);
            foreach (string level in Levels)
                gameTypes.LevelRotation.Levels.Add(new SceneInfo { FileName = level });

            // Pairs of id and display name; the loop steps by two, so i = 0 makes an object "Red
            // Rocket" with Id "car_red".
            string[] cars = { "car_red", "Red Rocket", "car_blue", "Blue Thunder", "car_green", "Green Machine" };
            for (int i = 0; i < cars.Length; i += 2)
            {
                VrDerbyCar car = Compose(cars[i + 1], prefabs, 0, typeof(VrDerbyCar), typeof(VrDerbyCarVisuals), typeof(NetworkIdentity),
                    typeof(StateSynchronizer), typeof(AudioSource), typeof(CarAudio)).GetComponent<VrDerbyCar>();
                car.Id = cars[i];
                // AudioSource is in Skipped, so Fill creates none; the engine sound is linked to
                // the car's own source here.
                car.GetComponent<CarAudio>().EngineAudioSource = car.GetComponent<AudioSource>();
                // Cars go under "Cars"; game modes go under "GameModes", where
                // GameTypeManager.GetGameMode looks them up.
                Resources.Register("Cars", car);
            }

            // One player prefab shared by both game modes.
            DerbyPlayerState player = Compose("Player", prefabs, 0, typeof(DerbyPlayerState), typeof(Controller), typeof(GazeDrivingAssistant)).GetComponent<DerbyPlayerState>();
            VrDeathmatchGameMode deathmatch = Make<VrDeathmatchGameMode>("VrDeathmatchGameMode", prefabs);
            // Fill skips fields whose names end in Prefab, so each such field here must be set by
            // hand.
            deathmatch.PlayerPrefab = player;
            deathmatch.ScoreMenuPrefab = Prefab<VrResultMenu>();
            deathmatch.RoundDuration = 60;
            TutorialGameMode practice = Make<TutorialGameMode>("TutorialGameMode", prefabs);
            practice.PlayerPrefab = player;
            practice.ScoreMenuPrefab = Prefab<DeathmatchResultMenu>();
            practice.HudPartPrefab = Panel<MainHudPart>("MainHudPart", prefabs);
            foreach (GameMode mode in new GameMode[] { deathmatch, practice, Make<VrDerbyLobbyGameMode>("VrDerbyLobbyGameMode", prefabs) })
                Resources.Register("GameModes", mode);
        }

        public static void BuildMainMenu()
        {
            GameObject camera = Compose("Main Camera", null, 0, typeof(Camera), typeof(CameraLookController), typeof(Animation), typeof(MenuCameraAnimator));
            MenuCameraAnimator animator = camera.GetComponent<MenuCameraAnimator>();
            animator.AnimationClips = new List<AnimationClip> { new AnimationClip { name = "Orbit", length = 8 }, new AnimationClip { name = "Flyby", length = 10 } };
            foreach (AnimationClip clip in animator.AnimationClips)
                camera.GetComponent<Animation>().AddClip(clip, clip.name);

            // AddComponent after Compose bypasses Compose's Fill, so the fields set by hand below
            // are kept; the Fill at the end builds only those still null.
            MainMenuManager manager = Compose("MainMenuManager", null, 0).AddComponent<MainMenuManager>();
            manager.CameraLookController = camera.GetComponent<CameraLookController>();
            manager.VrMenusRoot = Compose("VrMenusRoot", manager.transform, 0);
            Transform vrMenus = manager.VrMenusRoot.transform;
            manager.MainMenuWindow = Panel<Window>("MainMenuWindow", manager.transform);
            manager.MoreGamesMenu = Panel<VrMoreGamesMenu>("VrMoreGamesMenu", vrMenus);
            // These panels are kept in no field; they only exist under the VR menu root.
            Panel<VrGarageMenu>("VrGarageMenu", vrMenus);
            Panel<PromoImageBoard>("PromoImageBoard", vrMenus);
            manager.AdCube = Make<CubeSettings>("AdCube", manager.transform);
            Make<AdvrEventSystem>("AdvrEventSystem", manager.AdCube.transform);
            manager.MusicClips = new List<AudioClip> { new AudioClip { name = "Menu Theme" }, new AudioClip { name = "Garage Groove" } };
            Fill(manager, 0);
        }

        /// <summary>
        /// A level holds nothing but a main camera.
        /// </summary>
        public static void BuildLevel() => Make<Camera>("Main Camera", null);

        /// <summary>
        /// Makes a named object with one component of type T, which Fill then populates.
        /// </summary>
        public static T Make<T>(string name, Transform parent) where T : Component => Compose(name, parent, 0, typeof(T)).GetComponent<T>();

        /// <summary>
        /// Like Make, but a Canvas is added first, so the object also carries a canvas.
        /// </summary>
        private static T Panel<T>(string name, Transform parent) where T : Component => Compose(name, parent, 0, typeof(Canvas), typeof(T)).GetComponent<T>();

        /// <summary>
        /// Exact type match, so a subclass of T is not returned; null if no such menu was built.
        /// </summary>
        private static T Prefab<T>() where T : Menu => (T)menus.Find(menu => menu.GetType() == typeof(T));

        /// <summary>
        /// Creates an object under parent, adds each type, decorates gaze buttons and fill bars,
        /// then fills each added component at the given depth.
        /// </summary>
        private static GameObject Compose(string name, Transform parent, int depth, params Type[] types)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent);
            // Transform types map to the object's existing transform instead of a new component,
            // and still get their fields filled.
            Component[] parts = Array.ConvertAll(types, type => typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type));
            // A gaze button gets an Image and a Label child with Text, so it has a face and a
            // caption.
            if (go.GetComponent<GazeButton>() != null)
            {
                go.AddComponent<Image>();
                Compose("Label", go.transform, depth, typeof(Text));
            }
            Image image = go.GetComponent<Image>();
            // Images named ...Bar or Overlay become filled images: bars start full at 1, the
            // overlay empty at 0.
            if (image != null && (name.EndsWith("Bar") || name == "Overlay"))
            {
                image.type = Image.Type.Filled;
                image.fillAmount = name == "Overlay" ? 0 : 1;
            }
            foreach (Component part in parts)
                Fill(part, depth);
            return go;
        }

        /// <summary>
        /// Builds each public instance field that is still null: a GameObject becomes an empty
        /// child named after the field, a Sprite takes the field's name, a Sprite[] gets three
        /// sprites named 1 to 3, a button array two gaze buttons, and a concrete component a child
        /// carrying it, filled one level deeper. Other field types stay null.
        /// </summary>
        private static void Fill(Component owner, int depth)
        {
            foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type type = field.FieldType, element = type.GetElementType();
                // Depths above 6 stop the walk: a menu at depth 0 gets children down to depth 7,
                // whose own fields stay empty.
                if (field.GetValue(owner) != null || depth > 6 || field.Name.EndsWith("Prefab") || Array.Exists(Skipped, skipped => skipped.IsAssignableFrom(type)))
                    continue;
                // A field typed Button, or typed as any Button base of GazeButton, is built as a
                // GazeButton.
                if (typeof(Button).IsAssignableFrom(type) && type.IsAssignableFrom(typeof(GazeButton)))
                    type = typeof(GazeButton);
                if (type == typeof(GameObject))
                    field.SetValue(owner, Compose(field.Name, owner.transform, depth + 1));
                else if (type == typeof(Sprite))
                    field.SetValue(owner, new Sprite { name = field.Name });
                else if (type == typeof(Sprite[]))
                    field.SetValue(owner, Array.ConvertAll(new[] { "1", "2", "3" }, number => new Sprite { name = number }));
                else if (element != null && typeof(Button).IsAssignableFrom(element))
                {
                    Array buttons = Array.CreateInstance(element, 2);
                    for (int i = 0; i < 2; i++)
                        buttons.SetValue(Compose("Button" + (i + 1), owner.transform, depth + 1, typeof(GazeButton)).GetComponent<GazeButton>(), i);
                    field.SetValue(owner, buttons);
                }
                else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                    field.SetValue(owner, Compose(field.Name, owner.transform, depth + 1, type).GetComponent(type));
            }
        }
    }
}
