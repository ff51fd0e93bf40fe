using DerbyBase.Progression;
using DerbyBase.Tutorial;
using Example;
using UnityEngine;
using Xunit;

namespace Derby.Tests
{
    /// <summary>
    /// The guided tutorial, its resume step and refusing it.
    /// </summary>
    public class TutorialTests : GameTest
    {
        [Fact]
        public void TutorialRunsFromTheMainMenuThroughThePracticeMatchAndBack()
        {
            DerbyPlayerProfile.Instance.PlayerName = "Ann";
            // The offer appears on the first main menu open once a name is known.
            Assert.Contains("MessageText: Welcome to Derby, Ann! Would you like a short tutorial?", OpenMainMenu());
            Assert.Contains("Label: -> OnlineMatchButton", Run("click Button1"));
            Assert.Contains("Label: -> JoinFriendMatchButton", Run("click Button1"));
            Assert.Contains("Label: -> GarageButton", Run("click Button1", "click Button1", "click Button1", "click Button1"));
            Assert.Contains("window MainWindow(Clone): GarageMenu", Run("click GarageButton"));
            Assert.Contains("Label: -> PracticeButton", Run("key Escape", "wait 0.1"));
            Assert.Contains("Label: -> StartButton", Run("click PracticeButton", "wait 0.1"));
            Assert.Contains("Label: -> ContactTimerBar", Run("click StartButton"));
            Assert.Contains("Label: -> RankingPositionText", Run("click Button1"));
            Assert.Contains("Label: -> PauseButton", Run("click Button1"));
            Assert.Contains("Label: -> Minimap", Run("click Button1"));
            Assert.Contains("[Button1] Play", Run("click Button1", "click Button1"));
            // The practice round lasts 2:03 with two ranked players.
            Assert.Contains("TimeLeftText: 2:03\n  RankingPositionText: 1/2", Run("click Button1", "wait 0.5"));
            Assert.True(TutorialManager.IsTutorialInProgress);
            // 124 s passes the 2:03 round.
            Assert.Contains("You won the round", Run("wait 124"));
            Assert.Contains("Label: -> LevelProgressionBox", Run("click Button1"));
            Assert.Contains("Label: -> ChallengesBox", Run("click Button1"));
            Assert.Contains("Label: -> MainBox", Run("click Button1"));
            Assert.Contains("Label: -> QuitButton", Run("click Button1", "click Button1"));
            // The main menu returns about three seconds after Quit.
            Assert.Contains("window MainMenuWindow: VrMainMenu", Run("click QuitButton", "wait 3.1"));
            Assert.Contains("That's it!", Run("open MainMenu", "wait 0.1"));
            Run("click Button1");
            Assert.False(TutorialManager.IsTutorialInProgress);
            Assert.DoesNotContain("Exception", Log.ToString());
        }

        [Fact]
        public void ARoundEndOutsideThePracticeShowsTheScoreMenu()
        {
            EnterVr();
            OpenMainMenu();
            // A round outside the practice shows the normal score menu even with the tutorial
            // running.
            string screen = Run("click Button1", "click QuickMatchOfflineButton", "wait 64", "wait 3");
            Assert.Contains("window DashboardWindow(Clone): VrResultMenu", screen);
            Assert.Contains("[LobbyButton] Continue", screen);
        }

        [Fact]
        public void AStartAfterTheProgramEndedMidPracticeGoesOnFromThePracticeStep()
        {
            // A saved step of 10 resumes at the practice step.
            PlayerPrefs.SetInt("TutorialStep", 10);
            Assert.Contains("MessageText: Now let's practice: press Practice.", OpenMainMenu());
        }

        [Fact]
        public void NoStopsTheTutorialForGood()
        {
            OpenMainMenu();
            // After No, reopening the main menu must not bring the tutorial back.
            Run("click Button2", "key Escape", "open MainMenu", "wait 0.5");
            Assert.DoesNotContain("TutorialWindow", Host.Screen());
            Assert.False(TutorialManager.IsTutorialInProgress);
        }
    }
}
