/*
 * Base class for the game tests. The static constructor starts the host once; each test's
 * constructor then disconnects, clears the tutorial, saved prefs and head pose, reloads the
 * MainMenu scene and captures console output in Log. Tests drive the game with text commands
 * through Run, then assert on the rendered screen or on Log. The helpers chain those commands into
 * common starting points.
 */
using System;
using System.IO;
using System.Reflection;
using AlvoLor.Networking;
using AlvoLor.VR.Wrappers;
using Derby.UI;
using Derby.UI.Menus;
using DerbyBase.Tutorial;
using Example;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Derby.Tests
{
    public abstract class GameTest
    {
        protected readonly StringWriter Log = new StringWriter();

        /// <summary>
        /// A static constructor runs once, before the first test class is used, so every test
        /// shares one started host.
        /// </summary>
        static GameTest()
        {
            Host.Start();
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test. Console
        /// output goes into Log only after Restart, so log lines from loading the scene are not
        /// captured.
        /// </summary>
        protected GameTest()
        {
            if (NetworkServer.active || NetworkClient.active)
            {
                NetplayManager.Disconnect();
            }
            TutorialManager.StopTutorial();
            PlayerPrefs.DeleteAll();
            GvrWrapper.Instance.Viewer.HeadRotation = Quaternion.identity;
            GvrWrapper.Instance.Viewer.GazeTarget = null;
            Restart();
            Console.SetOut(Log);
            Console.SetError(Log);
        }

        /// <summary>
        /// Sets the menu manager's static flags and then loads the scene, so the newly loaded scene
        /// reads the new values; Host.Frames(2) follows.
        /// </summary>
        protected static void Restart()
        {
            MainMenuManager.ReturnToTitleScreen = true;
            MainMenuManager.SuppressDisconnectMessage = false;
            SceneManager.LoadScene("MainMenu");
            Host.Frames(2);
        }

        /// <summary>
        /// Returns only the screen from the last command, or null when no commands are given.
        /// </summary>
        protected static string Run(params string[] commands)
        {
            string screen = null;
            foreach (string command in commands)
            {
                screen = Host.Run(command);
            }
            return screen;
        }

        protected static string EnterVr()
        {
            return Run("wait 2", "click StartButton", "wait 2", "type NameField Ann", "click OkButton", "click ProceedButton");
        }

        /// <summary>
        /// Waits 4 seconds after the click, which is past the 3.5 seconds the countdown needs to
        /// show GO in MatchTests.
        /// </summary>
        protected static string StartOfflineMatch()
        {
            EnterVr();
            return Run("click QuickMatchOfflineButton", "wait 4");
        }

        protected static string OpenMainMenu()
        {
            // hasShownUpdateMessage is static and survives across tests, so it is cleared here;
            // otherwise any test after the first would not see "Update available".
            typeof(MainMenu).GetField("hasShownUpdateMessage", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            Assert.Contains("TitleText: Update available", Run("open MainMenu"));
            return Run("click Button2");
        }

        /// <summary>
        /// The finally block writes the original text back even when the body fails an assertion.
        /// If edit's Replace target is missing, the file is unchanged and the test runs against the
        /// stock settings.
        /// </summary>
        protected static void WithSettings(Func<string, string> edit, Action body)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "settings.txt");
            string original = File.ReadAllText(path);
            File.WriteAllText(path, edit(original));
            try
            {
                body();
            }
            finally
            {
                File.WriteAllText(path, original);
            }
        }
    }
}
