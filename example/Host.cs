// What Unity's player does for the game: loads the scenes, runs frames, turns typed commands into input and prints the screen.
using System;
using System.Globalization;
using AlvoLor.Core.Commands;
using AlvoLor.Gameplay.GameType;
using AlvoLor.UI;
using AlvoLor.UI.Menus;
using AlvoLor.VR;
using AlvoLor.VR.Gazing;
using AlvoLor.VR.Wrappers;
using Derby.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    public static class Host
    {
        /// <summary>
        /// Simulated seconds per frame: 1/30, about 0.033 s, used for each frame stepped here.
        /// </summary>
        public const float FrameTime = 1f / 30;

        /// <summary>
        /// Levels are only registered here, not loaded; each of them builds through
        /// Scene.BuildLevel when loaded later by name.
        /// </summary>
        public static void Start()
        {
            SceneManager.RegisterScene("Boot", Scene.BuildBoot);
            SceneManager.RegisterScene("MainMenu", Scene.BuildMainMenu);
            foreach (string level in Scene.Levels)
                SceneManager.RegisterScene(level, Scene.BuildLevel);
            SceneManager.LoadScene("Boot");
            SceneManager.LoadScene("MainMenu");
            Frames(2);
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
                Engine.Frame(FrameTime);
        }

        /// <summary>
        /// Turns seconds into a whole frame count, rounding up; subtracting 0.01 keeps float error
        /// from adding a frame. Example: 1 s gives 30 - 0.01 = 29.99, ceiling 30 frames; 0.5 s
        /// gives 15; 0 or less runs none.
        /// </summary>
        public static void Wait(float seconds) => Frames((int)Math.Ceiling(seconds / FrameTime - 0.01f));

        /// <summary>
        /// Failures return a message line instead of a screen and skip the closing frame; wait
        /// returns its screen without that frame too.
        /// </summary>
        public static string Run(string line)
        {
            // At most three words, so everything after the second stays one piece with its inner
            // spaces: "type NameField Big Al" gives type, NameField and "Big Al".
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0] : "", name = words.Length > 1 ? words[1] : "";
            GvrViewer viewer = GvrWrapper.Instance.Viewer;
            string missing = "no active object " + name;
            switch (command)
            {
                case "click":
                    Button button = Find<Button>(name);
                    if (button == null)
                        return missing;
                    // Submitting fires the button as a submit event would, with no pointer data,
                    // hence null.
                    button.OnSubmit(null);
                    break;
                case "gaze":
                    Transform target = Find<Transform>(name);
                    if (target == null)
                        return missing;
                    GazeReceiver receiver = target.GetComponent<GazeReceiver>();
                    bool clicked = false;
                    // A local handler lets the loop end on the first gaze click; it is removed
                    // afterwards so later gazes never touch this flag.
                    Action onClick = () => clicked = true;
                    if (receiver != null)
                        receiver.OnGazeClick += onClick;
                    viewer.GazeTarget = target.gameObject;
                    // Looks at the target for at most 5 seconds, about 150 frames, or until a
                    // click; without a receiver it always lasts the full time.
                    for (float time = 0; !clicked && time < 5; time += FrameTime)
                        Engine.Frame(FrameTime);
                    viewer.GazeTarget = null;
                    if (receiver != null)
                        receiver.OnGazeClick -= onClick;
                    break;
                case "type":
                    InputField field = Find<InputField>(name);
                    if (field == null)
                        return missing;
                    field.text = words.Length > 2 ? words[2] : "";
                    break;
                case "key":
                    // The name must match a KeyCode member exactly, e.g. Escape.
                    if (!Enum.TryParse(name, out KeyCode key))
                        return "unknown key " + name;
                    Engine.PressKey(key);
                    break;
                case "look":
                    // Sets an absolute yaw in degrees, not one relative to the current head;
                    // unparseable input gives 0.
                    viewer.HeadRotation = Quaternion.Euler(0, Number(name), 0);
                    break;
                case "wait":
                    Wait(Number(name));
                    return Screen();
                case "crash":
                    GameState state = GameState.Instance;
                    // The amount is truncated, so "crash 12.7" deals 12.
                    if (state != null && state.LocalPlayerPawn != null)
                        state.LocalPlayerPawn.TakeDamage((int)Number(name));
                    break;
                case "open":
                    // Matches a menu prefab by its class name, e.g. "open OptionsMenu".
                    Menu prefab = MenuManager.Instance.MenuPrefabs.Find(menu => menu.GetType().Name == name);
                    if (prefab == null)
                        return "no menu " + name;
                    MenuManager.ActivateMenuByPrefab(prefab);
                    break;
                default:
                    try
                    {
                        // Anything else goes, as the whole line, to the console commands; an
                        // exception from one is printed and the screen still returned.
                        if (!ConCommand.Execute(line))
                            return "unknown command: " + command;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("error: " + e.Message);
                    }
                    break;
            }
            Engine.Frame(FrameTime);
            return Screen();
        }

        /// <summary>
        /// Canvas headers first, then a car line only when the local player controls a pawn, the
        /// showroom car and a VR flag.
        /// </summary>
        public static string Screen()
        {
            string screen = TextRenderer.Render(Header);
            var player = GameState.Instance != null ? GameState.Instance.LocalPlayerState : null;
            if (player != null && player.Controller != null && player.Controller.Pawn != null)
            {
                var input = player.Controller.ControllerInput;
                var pawn = player.Controller.Pawn;
                // Invariant culture keeps a dot as decimal sign: steer -0.5 prints as -0.50.
                screen += string.Format(CultureInfo.InvariantCulture, "car: steer {0:0.00} throttle {1:0.00} nitro {2} health {3}/{4}\n",
                    input.MoveX.Value, input.MoveY.Value, input.Speed ? "on" : "off", pawn.Health, pawn.MaxHealth);
            }
            if (MainMenuManager.Instance != null && MainMenuManager.CarInstance != null)
                screen += "showroom car: " + MainMenuManager.CarInstance.name + "\n";
            return screen + (VrManager.IsVrEnabled ? "vr: on\n" : "");
        }

        /// <summary>
        /// A canvas with a Window is shown by its active menu's class, or gives null while none is
        /// active; any other canvas is labelled a panel.
        /// </summary>
        private static string Header(GameObject canvas) => canvas.GetComponent<Window>() is Window window
            ? window.ActiveMenu != null ? "window " + canvas.name + ": " + window.ActiveMenu.GetType().Name : null : "panel " + canvas.name;

        /// <summary>
        /// Takes the last object of type T whose name matches exactly, or null.
        /// </summary>
        private static T Find<T>(string name) where T : Component =>
            Array.FindLast(UnityEngine.Object.FindObjectsOfType<T>(), found => found.name == name);

        /// <summary>
        /// "2.5" gives 2.5, while "abc" or "2,5" give 0, as no thousands separator is allowed.
        /// </summary>
        private static float Number(string text) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0;
    }
}
