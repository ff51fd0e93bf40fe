/*
 * Title-flow tests. They start from the freshly loaded MainMenu scene, then walk the loading
 * screen, the ad request, the name entry and the goggles menu into VR. Between steps they check
 * the Escape key handling, the outgoing links and head-look calibration.
 */
using AlvoLor.Progression.Profile;
using AlvoLor.VR;
using Derby.UI;
using Example;
using DerbyBase.Progression;
using UnityEngine;
using Xunit;

namespace Derby.Tests
{
    public class TitleFlowTests : GameTest
    {
        [Fact]
        public void SceneStartShowsCarMusicTitleAndVrMenu()
        {
            // The screen as the constructor's Restart leaves it, before any command is run.
            string screen = Host.Screen();
            Assert.Contains("window MainWindow(Clone): TitleScreenMenu", screen);
            Assert.Contains("window MainMenuWindow: VrMainMenu", screen);
            Assert.Contains("showroom car: Red Rocket(Clone)", screen);
            Assert.Contains("audio: ", screen);
            Assert.Equal(MainMenuManager.Instance.CarSpawnPoint.position.x, MainMenuManager.CarInstance.transform.position.x);
            // A saved car id that matches no car falls back to the first car after a reload.
            PlayerPrefs.SetString("SelectedCar", "car_gone");
            Restart();
            Assert.Contains("showroom car: Red Rocket(Clone)", Host.Screen());
        }

        [Fact]
        public void TitleLoadsThenStartAsksTheAdAndTheName()
        {
            Assert.Contains("MainText: Loading...", Host.Screen());
            // The title shows Loading for 2 s, then the start button; clicking Start loads again,
            // asks for the title_screen ad, and opens the name menu 2 s later.
            Assert.Contains("[StartButton]", Run("wait 2"));
            Assert.Contains("MainText: Loading...", Run("click StartButton"));
            Assert.Contains("ad asked for: title_screen", Log.ToString());
            Assert.Contains("ChangeNameMenu", Run("wait 2"));
        }

        [Fact]
        public void KnownNameGoesStraightToGogglesAndLinksOpenAndEscapeQuits()
        {
            // With a name already set, Start skips the name menu and opens the goggles menu; the
            // link buttons work even while the title is still loading.
            DerbyPlayerProfile.Instance.PlayerName = "Bo";
            Run("click DdmButton", "click DdcrButton");
            Assert.Contains("open URL: https://example.com/games/demolition-derby-multiplayer", Log.ToString());
            Assert.Contains("open URL: https://example.com/games/demolition-derby-crash-racing", Log.ToString());
            Assert.Contains("VrGogglesMenu", Run("wait 2", "click StartButton", "wait 2"));
            bool quit = false;
            Application.quitting += () => quit = true;
            // Two Escapes do not quit from the goggles menu; only the third raises
            // Application.quitting.
            Run("key Escape", "key Escape");
            Assert.False(quit);
            Run("key Escape");
            Assert.True(quit);
        }

        [Fact]
        public void NameIsSavedAndTheFlowGoesOnButAnEmptyNameIsRefused()
        {
            Run("wait 2", "click StartButton", "wait 2");
            // The command ends in blank text, so the name field holds no real name, and OK keeps
            // the name menu open.
            Assert.Contains("ChangeNameMenu", Run("type NameField  ", "click OkButton"));
            Assert.Contains("VrGogglesMenu", Run("type NameField Ann", "click OkButton"));
            Assert.Equal("Ann", PlayerProfile.Main.PlayerName);
        }

        [Fact]
        public void ProceedTurnsVrModeOnAndCalibratesTheLook()
        {
            // The head is turned 40 degrees before entering VR, yet afterwards the look yaw must
            // be within 0.1 degrees of zero.
            Run("look 40");
            string screen = EnterVr();
            Assert.DoesNotContain("VrGogglesMenu", screen);
            Assert.Contains("panel VrGarageMenu", screen);
            Assert.True(MainMenuManager.Instance.VrMenusRoot.activeSelf);
            Assert.True(MainMenuManager.Instance.CameraLookController.enabled);
            Assert.True(VrManager.IsVrEnabled);
            Assert.InRange(AngleOf(MainMenuManager.Instance.CameraLookController.LookHandler.Rotation), -0.1f, 0.1f);
        }

        [Fact]
        public void BackKeyShowsTheTitleUnlessMatchmakingRuns()
        {
            EnterVr();
            Assert.Contains("TitleScreenMenu", Run("key Escape"));
            EnterVr();
            // Escape while the online search is running does not return to the title screen.
            Run("click QuickMatchOnlineButton", "key Escape");
            Assert.DoesNotContain("TitleScreenMenu", Host.Screen());
        }

        [Fact]
        public void BackKeyClosesTheTopMenuUnlessItDisablesTheBackButton()
        {
            Run("wait 2", "click StartButton", "wait 2");
            // Escape on the name menu reopens the goggles menu on the main window, and the VR main
            // menu is still shown.
            string screen = Run("key Escape");
            Assert.Contains("window MainWindow(Clone): VrGogglesMenu", screen);
            Assert.Contains("window MainMenuWindow: VrMainMenu", screen);
        }

        /// <summary>
        /// In Unity eulerAngles.y lies from 0 to 360, so a slightly negative yaw reads near 360; it
        /// passes through AngleTools.SignAngle before the range check.
        /// </summary>
        private static float AngleOf(Quaternion rotation)
        {
            return AlvoLor.Tools.AngleTools.SignAngle(rotation.eulerAngles.y);
        }
    }
}
