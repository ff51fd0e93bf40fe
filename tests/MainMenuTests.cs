/*
 * Main menu tests. Each drives buttons and keys through text commands and checks where they lead:
 * in the rendered screen, in console lines captured in Log, or in live objects found with
 * FindObjectOfType. Settings-dependent behaviour is tested by editing settings.txt for the length
 * of one test.
 */
using AlvoLor.Billing;
using Derby.Garage.UI.Menus;
using Derby.UI;
using Derby.UI.Menus;
using DerbyBase.Progression;
using Example;
using UnityEngine;
using Xunit;

namespace Derby.Tests
{
    public class MainMenuTests : GameTest
    {
        /// <summary>
        /// OpenMainMenu has already clicked Button2 once; this clicks it again and returns the
        /// screen after that second click.
        /// </summary>
        private static string OpenMainMenuWithoutTutorial()
        {
            OpenMainMenu();
            return Run("click Button2");
        }

        [Fact]
        public void MainMenuButtonsGoWhereTheirHandlersSay()
        {
            // Each step presses Escape first, to leave the menu the previous click opened, before
            // clicking the next button.
            string screen = OpenMainMenuWithoutTutorial();
            Assert.Contains("NewsfeedText: Welcome to Derby VR! / New arenas are on the way.", screen);
            Assert.DoesNotContain("[HostFriendMatchButton]", screen);
            Assert.Contains("[HostFriendMatchButton]", Run("click FriendMatchButton"));
            Assert.Contains("OnlineMatchMenu", Run("click OnlineMatchButton"));
            Assert.Contains("VrHostMenu", Run("key Escape", "click HostFriendMatchButton"));
            Assert.Contains("JoinFriendMatchMenu", Run("key Escape", "click JoinFriendMatchButton"));
            Assert.Contains("VrHostMenu", Run("key Escape", "click PracticeButton"));
            Assert.Contains("GarageMenu", Run("key Escape", "click GarageButton"));
            Assert.Contains("PlayerProfileMenu", Run("key Escape", "click PlayerProfileButton"));
            Assert.Contains("OptionsMenu", Run("key Escape", "click OptionsButton"));
            // These four clicks change no menu; their effects are checked only through the lines
            // they write to Log.
            Run("key Escape", "click CareerButton", "click FacebookButton", "click MoreGamesButton", "click RemoveAdsButton");
            Assert.Contains("open URL: https://example.com/derby/career", Log.ToString());
            Assert.Contains("open URL: https://www.facebook.com/ExampleGameStudio/", Log.ToString());
            Assert.Contains("warning: Could not show more games: no ad network is available", Log.ToString());
            Assert.Contains("TitleText: IAP failed", Run("click TestPurchaseButton"));
            // Button1 is clicked on the "IAP failed" message box, and the remove-ads button is
            // still shown, since that purchase did not go through.
            Assert.Contains("[RemoveAdsButton]", Run("click Button1"));
            MainMenu menu = Object.FindObjectOfType<MainMenu>();
            // The newsfeed scrolls by itself: its normalized position after one second of waiting
            // must be greater than before.
            float scroll = menu.NewsfeedScrollRect.horizontalNormalizedPosition;
            Run("wait 1");
            Assert.True(menu.NewsfeedScrollRect.horizontalNormalizedPosition > scroll);
            // The update message does not show a second time in the same run, because nothing
            // clears hasShownUpdateMessage the way OpenMainMenu does.
            Assert.DoesNotContain("Update available", Run("key Escape", "open MainMenu"));
        }

        [Fact]
        public void BoughtRemoveAdsHidesItsButton()
        {
            OpenMainMenuWithoutTutorial();
            // Completes the purchase straight through BillingManager; the menu reacts within the
            // 0.1 s wait, hiding the button and showing a confirmation.
            BillingManager.CompletePurchase(Object.FindObjectOfType<MainMenu>().RemoveAdsProduct);
            string screen = Run("wait 0.1");
            Assert.DoesNotContain("[RemoveAdsButton]", screen);
            Assert.Contains("TitleText: Purchase completed", screen);
        }

        [Fact]
        public void MandatoryUpdateRefusesOnlineAndMaintenanceDisablesFriendMatch()
        {
            // Both flags are changed in one edit, so a single menu load shows the friend-match
            // button off and refuses online play.
            WithSettings(text => text.Replace("update_mandatory=0", "update_mandatory=1").Replace("friend_maintenance=0", "friend_maintenance=1"), () =>
            {
                string screen = OpenMainMenuWithoutTutorial();
                Assert.Contains("[FriendMatchButton] (off)", screen);
                Assert.Contains("must update", Run("click OnlineMatchButton"));
                // Host.Screen renders the current state without running a command, so this shows
                // the online menu never opened after the refusal.
                Assert.DoesNotContain("OnlineMatchMenu", Host.Screen());
            });
        }

        [Fact]
        public void EscapeQuitsFromTheMainMenu()
        {
            OpenMainMenuWithoutTutorial();
            bool quit = false;
            Application.quitting += () => quit = true;
            // Escape on the main menu itself raises Application.quitting.
            Run("key Escape");
            Assert.True(quit);
        }

        [Fact]
        public void GarageReplacesTheCarAndSavesTheSelection()
        {
            OpenMainMenuWithoutTutorial();
            // NextButton only changes the showroom car and its name; the saved selection stays
            // car_red until SelectCarButton is clicked.
            string screen = Run("click GarageButton", "click NextButton");
            Assert.Contains("showroom car: Blue Thunder(Clone)", screen);
            Assert.Contains("NameText: Blue Thunder", screen);
            Assert.Equal("car_red", DerbyPlayerProfile.Instance.SelectedCar.Id);
            screen = Run("click SelectCarButton");
            Assert.Contains("SelectedText: Blue Thunder SELECTED!", screen);
            Assert.Contains("analytics: dimension 1 = car_blue", Log.ToString());
            Assert.Equal("car_blue", DerbyPlayerProfile.Instance.SelectedCar.Id);
            // Setting index 7 directly leaves the showroom on the second car, and the next
            // NextButton still moves on to the third one.
            Object.FindObjectOfType<GarageMenu>().CarSelectionPanel.SetCarIndex(7);
            Assert.Contains("showroom car: Blue Thunder(Clone)", Run("wait 0.1"));
            Assert.Contains("showroom car: Green Machine(Clone)", Run("click NextButton"));
        }

        [Fact]
        public void VrGarageSavesEachSelection()
        {
            // In the VR garage, browsing alone saves the choice: PreviousButton from the start
            // still shows the first car, three NextButtons reach the third car, and car_green is
            // saved with no select button.
            EnterVr();
            Assert.Contains("showroom car: Red Rocket(Clone)", Run("click PreviousButton"));
            Assert.Contains("showroom car: Green Machine(Clone)", Run("click NextButton", "click NextButton", "click NextButton"));
            Assert.Equal("car_green", DerbyPlayerProfile.Instance.SelectedCar.Id);
            Assert.Contains("NameText: Green Machine", Host.Screen());
        }

        [Fact]
        public void MoreGamesPanelOpensTheLinkAndWarnsOnAMissingKey()
        {
            EnterVr();
            Run("click DdmButton");
            Assert.Contains("open URL: https://example.com/games/demolition-derby-multiplayer", Log.ToString());
            // Renaming the key makes the button's lookup fail. The click then logs a warning, and
            // after Restart, which reloads the menu with the edited file, the button is no longer
            // drawn.
            WithSettings(text => text.Replace("gmg_link_ddm", "unused"), () =>
            {
                Run("click DdmButton");
                Assert.Contains("warning: More games key \"gmg_link_ddm\" not found in settings.", Log.ToString());
                Restart();
                Assert.DoesNotContain("[DdmButton]", Host.Screen());
            });
        }

        [Fact]
        public void AdCubeVideoMutesMusicAndLocksTheDoorsUntilItEnds()
        {
            // The cube is present on the main menu scene as loaded by the constructor, so no
            // navigation is needed first.
            AdvrEventSystem cube = Object.FindObjectOfType<AdvrEventSystem>();
            cube.RaiseVideoStart();
            // Replace folds either music track into one name, so the check passes whichever track
            // is playing, as long as its volume is 0%.
            Assert.Contains("audio: Menu Theme 0%", Run("wait 0.1").Replace("Garage Groove", "Menu Theme"));
            Assert.False(MainMenuManager.Instance.DoorsGraphicRaycaster.enabled);
            cube.RaiseVideoEnded(30);
            Assert.Contains("100%", Run("wait 0.1"));
            // Traced times after the video ends: the doors are still locked at 0.1 + 3.8 = 3.9 s
            // and unlocked by 4.1 s.
            Run("wait 3.8");
            Assert.False(MainMenuManager.Instance.DoorsGraphicRaycaster.enabled);
            Run("wait 0.2");
            Assert.True(MainMenuManager.Instance.DoorsGraphicRaycaster.enabled);
        }
    }
}
