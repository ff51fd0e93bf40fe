/*
 * Round-end tests. A round lasts 60 s from GO, then the match result shows and 2.5 s later the
 * score menu. The button on the score menu either moves to the next level of the rotation or, for
 * a host started outside the rotation, restarts the round. Quitting returns to MainMenu.
 */
using AlvoLor.Gameplay.GameType;
using AlvoLor.Networking;
using AlvoLor.World;
using Derby.Gameplay.GameModes;
using DerbyBase.Gameplay;
using DerbyBase.Player;
using Example;
using UnityEngine;
using Xunit;

namespace Derby.Tests
{
    public class RoundEndTests : GameTest
    {
        [Fact]
        public void RoundEndShowsResultThenScoreAndContinueGoesToTheNextLevel()
        {
            StartOfflineMatch();
            string level = Server.Instance.Settings.Scene;
            Assert.Contains("window DashboardWindow(Clone): DerbyMatchResultMenu", Run("wait 60"));
            string screen = Run("wait 2.5");
            Assert.Contains("window DashboardWindow(Clone): VrResultMenu", screen);
            Assert.Contains("[LobbyButton] Continue", screen);
            // The arrow buttons switch between the result menu and the score menu in both
            // directions.
            Assert.Contains("DerbyMatchResultMenu", Run("click ArrowRight"));
            Assert.Contains("VrResultMenu", Run("click ArrowLeft"));
            Run("click LobbyButton");
            Assert.NotEqual(level, Server.Instance.Settings.Scene);
            // "1:0" matches the clock from 1:00 down to 1:09, one second into the round on the new
            // level.
            Assert.Contains("RoundTimeText: 1:0", Run("wait 1"));
        }

        [Fact]
        public void RestartWithoutRotationStartsTheRoundAgainAndQuitDisconnects()
        {
            EnterVr();
            ServerSettings settings = ServerSettings.GetDefault();
            settings.Scene = "Arena";
            settings.GameMode = GameTypeManager.GetGameMode<VrDeathmatchGameMode>();
            settings.GameRules = new DerbyGameRules();
            // Starting the host with settings built here, instead of through a quick match, gives
            // a round with no level rotation.
            NetplayManager.StartHost(settings);
            // 64 s covers the countdown plus the 60 s round, and 3.5 s more reaches the score
            // menu.
            Assert.Contains("[LobbyButton] Restart", Run("wait 64", "wait 3.5"));
            Assert.DoesNotContain("VrResultMenu", Run("click LobbyButton"));
            Assert.Contains("CountdownImage: <3>", Host.Screen());
            // Another countdown plus round and score delay, then Quit: the game is back in
            // MainMenu, and no disconnect message is shown.
            Run("wait 66.5", "click QuitButton");
            Assert.Equal("MainMenu", SceneManager.ActiveScene.name);
            Assert.DoesNotContain("Disconnected", Host.Screen());
        }

        [Fact]
        public void ScoreMenuListsPlayersByRankAndNamesTheWinner()
        {
            StartOfflineMatch();
            Assert.Contains("WinnerText: You won!", Run("wait 60", "wait 2.5"));
            // The rival is added after the round ends with score 3, which ranks it above the local
            // player.
            DerbyPlayerState rival = new GameObject("Rival").AddComponent<DerbyPlayerState>();
            rival.Name = "Zed";
            rival.Score = 3;
            // Leaving the score menu and coming back rebuilds it, so the new player is listed
            // first and named as the winner, with the local player ranked 2.
            string screen = Run("click ArrowRight", "click ArrowLeft");
            Assert.Contains("WinnerText: Zed won the game!", screen);
            Assert.True(screen.IndexOf("NameText: Zed") < screen.IndexOf("NameText: Ann"));
            Assert.Contains("RankText: 2.", screen);
        }
    }
}
