/*
 * Matchmaking tests. They start matches offline, through the quick-match online flow, and through
 * commands created by hand, then check the server settings, network state, screen text and
 * analytics lines. Times are traced in seconds from the click, using the host's wait command.
 */
using AlvoLor.Networking;
using AlvoLor.Networking.Matchmaking;
using Derby.Gameplay.GameModes;
using Derby.UI;
using Derby.UI.Menus.VR;
using DerbyBase.Gameplay;
using DerbyBase.Gameplay.GameModes.Derby;
using Example;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using Xunit;

namespace Derby.Tests
{
    public class MatchmakingTests : GameTest
    {
        [Fact]
        public void QuickMatchOfflineHostsALevelOfTheRotationWithDeathmatch()
        {
            EnterVr();
            Assert.Contains("window DashboardHudWindow(Clone): VrDashboardHud", Run("click QuickMatchOfflineButton"));
            ServerSettings settings = Server.Instance.Settings;
            Assert.IsType<VrDeathmatchGameMode>(settings.GameMode);
            Assert.Contains(DerbyGameTypeManager.Instance.LevelRotation.Levels, level => level.FileName == settings.Scene);
            // An offline match runs both the server and a client in this one process.
            Assert.True(NetworkServer.active && NetworkClient.active);
            Assert.IsType<VrDeathmatchGameMode>(DerbyGameMode.Instance);
        }

        [Fact]
        public void QuickMatchOnlineWithNoMatchCreatesOneAndHostsTheLobby()
        {
            EnterVr();
            // The offline button leaves the screen as soon as the search starts.
            Assert.Contains("StatusText: Finding matches...", Run("click QuickMatchOnlineButton"));
            Assert.DoesNotContain("[QuickMatchOfflineButton]", Host.Screen());
            // Trace: no match found, so at 0.5 s a new match is being created, and at 1.0 s its
            // lobby is shown.
            Assert.Contains("StatusText: Creating new match...", Run("wait 0.5"));
            string screen = Run("wait 0.5");
            Assert.Contains("window MainMenuWindow: VrDerbyLobbyMenu", screen);
            Assert.DoesNotContain("panel VrMoreGamesMenu", screen);
            Assert.IsType<VrDerbyLobbyGameMode>(Server.Instance.Settings.GameMode);
            Assert.NotNull(Server.Instance.Settings.MatchInfo);
            Assert.Contains("analytics: match:created:public", Log.ToString());
            // 5.1 s later the lobby has started the round; the return to the lobby is set 15 s
            // after the round ends.
            Assert.Contains("VrDashboardHud", Run("wait 5.1"));
            Assert.Equal(DerbyGameState.Instance.RoundEndTime + 15, DerbyGameState.Instance.ReturnToLobbyTime);
            string level = Server.Instance.Settings.Scene;
            // 67 s into the round the lobby button is up, 12 s later the lobby returns, and 5 s
            // after that a round starts on a different level.
            Assert.Contains("[LobbyButton] Lobby", Run("wait 67"));
            Assert.Contains("window MainMenuWindow: VrDerbyLobbyMenu", Run("wait 12"));
            Assert.Contains("VrDashboardHud", Run("wait 5"));
            Assert.NotEqual(level, Server.Instance.Settings.Scene);
        }

        [Fact]
        public void ListedMatchIsJoinedAndIgnoredWhenItsClientStops()
        {
            MatchInfo listed = null;
            // Lists a match before entering VR, so the quick-match search finds it and tries to
            // join rather than create.
            CreateMatchCommand command = new CreateMatchCommand(ServerSettings.GetDefault());
            command.OnMatchCreationSuccessful += settings => listed = settings.MatchInfo;
            command.Start();
            Host.Wait(0.5f);
            EnterVr();
            Run("click QuickMatchOnlineButton", "wait 0.5");
            Assert.Contains("StatusText: Joining match...", Host.Screen());
            Run("wait 0.5");
            // The join to the listed match fails with a timeout; 1.1 s later the flow falls back
            // to creating a match and reaches its lobby 0.5 s after that.
            Assert.Contains("Client failed to join server. Reason: Timeout", Log.ToString());
            Assert.Contains("Creating new match...", Run("wait 1.1"));
            Assert.Contains("VrDerbyLobbyMenu", Run("wait 0.5"));
            // Destroys the match listed at the start so that later tests do not find it.
            NetworkMatch.DestroyMatch(listed.networkId);
        }

        [Fact]
        public void StoppedCommandIgnoresItsAnswer()
        {
            bool answered = false;
            ListMatchesCommand command = new ListMatchesCommand(false, false, false, new System.Collections.Generic.HashSet<UnityEngine.Networking.Types.NetworkID>());
            command.OnListingReceived += matches => answered = true;
            command.Start();
            Assert.True(command.IsRunning);
            // Stopped while still running; a full second of waiting must not fire
            // OnListingReceived.
            command.Stop();
            Host.Wait(1);
            Assert.False(answered);
        }

        [Fact]
        public void FailingServiceShowsTheErrorAndTheButtons()
        {
            EnterVr();
            // IsServiceAvailable is static, so the finally block restores it for the tests that
            // run after this one.
            NetworkMatch.IsServiceAvailable = false;
            try
            {
                string screen = Run("click QuickMatchOnlineButton", "wait 0.5");
                Assert.Contains("There was a problem trying to find matches.", screen);
                Assert.Contains("[QuickMatchOnlineButton]", screen);
                // The more-games panel must still exist after the failure.
                Assert.False(MainMenuManager.Instance.MoreGamesMenu == null);
            }
            finally
            {
                NetworkMatch.IsServiceAvailable = true;
            }
        }
    }
}
