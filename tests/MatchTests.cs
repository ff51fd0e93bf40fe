/*
 * In-match tests. Each enters VR, starts an offline match, then drives the car with look yaw,
 * crash damage and set speeds, and reads the dashboard text and the car's input line. Times are
 * traced from the QuickMatchOffline click: a 3-2-1 countdown, then GO with a one-minute round
 * clock.
 */
using AlvoLor.Gameplay.GameType;
using Derby.Actors.Cars;
using Derby.UI.HudParts;
using Example;
using UnityEngine;
using Xunit;

namespace Derby.Tests
{
    public class MatchTests : GameTest
    {
        private static VrDerbyCar Car
        {
            // The cast throws InvalidCastException if the local pawn is not a VrDerbyCar, so this
            // works only once a VR match has spawned the car.
            get { return (VrDerbyCar)GameState.Instance.LocalPlayerPawn; }
        }

        [Fact]
        public void DashboardShowsCountdownTimeRankingAndHealth()
        {
            EnterVr();
            // Countdown trace: at 0.5 s the screen shows 3, at 1.5 s it shows 2, at 2.5 s it shows
            // 1, and at 3.5 s GO; by 4.5 s the countdown image is gone.
            Assert.Contains("CountdownImage: <3>", Run("click QuickMatchOfflineButton", "wait 0.5"));
            Assert.Contains("CountdownImage: <2>", Run("wait 1"));
            Assert.Contains("CountdownImage: <1>", Run("wait 1"));
            string screen = Run("wait 1");
            Assert.Contains("CountdownImage: <CountdownGoSprite>", screen);
            Assert.Contains("RoundTimeText: 1:00", screen);
            Assert.Contains("RankingPositionText: 1/1", screen);
            Assert.DoesNotContain("CountdownImage", Run("wait 1"));
            // From the full 100 health shown after respawn in DeathShowsTheDeathCamUntilRespawn, a
            // crash of 30 leaves the bar at 70%.
            Assert.Contains("HealthBar: 70%", Run("crash 30"));
        }

        [Fact]
        public void GazeDrivesTheCarAndPauseFreezesTheInput()
        {
            StartOfflineMatch();
            Assert.Contains("car: steer 0.57 throttle 1.00 nitro off", Run("look 30"));
            // Sets the speed directly so the next look is judged at 30 km/h, which with the head
            // straight ahead turns nitro on.
            Car.SignedSpeedKmh = 30;
            Assert.Contains("car: steer 0.00 throttle 1.00 nitro on", Run("look 0"));
            Assert.Contains("car: steer 0.55 throttle -1.00 nitro off", Run("look 150"));
            Object.FindObjectOfType<VrDashboardHud>().PauseButton.onClick.Invoke();
            // While paused, looking back to 30 leaves the last input (steer 0.55, reverse)
            // unchanged instead of giving the steer 0.57 forward input seen earlier.
            Assert.Contains("car: steer 0.55 throttle -1.00", Run("look 30"));
        }

        [Theory]
        [InlineData(0, 30, "steer 0.00 throttle 1.00 nitro on")]
        [InlineData(0, 100, "steer 0.00 throttle -1.00 nitro off")]
        [InlineData(0, 84, "steer 0.00 throttle 0.00 nitro off")]
        [InlineData(178, 0, "steer 0.00 throttle -1.00 nitro off")]
        public void SteeringAndSpeedFollowTheRules(float yaw, float speedKmh, string input)
        {
            StartOfflineMatch();
            Car.SignedSpeedKmh = speedKmh;
            Assert.Contains("car: " + input, Run("look " + yaw));
        }

        [Fact]
        public void DeathShowsTheDeathCamUntilRespawn()
        {
            StartOfflineMatch();
            // A crash of 150 is more than the 100 health, so the car dies and the death cam opens
            // at once.
            Assert.Contains("window DashboardWindow(Clone): VrDeathCamMenu", Run("crash 150"));
            Assert.Contains("RespawnTimeText: Respawning in 4...", Run("wait 1"));
            // The respawn counter reads 4 one second after death; four more seconds respawn the
            // car at full health.
            string screen = Run("wait 4");
            Assert.DoesNotContain("VrDeathCamMenu", screen);
            Assert.Contains("health 100/100", screen);
        }

        [Fact]
        public void PauseTurnsInputOffUntilResumeAndQuitShowsTheDisconnectMessage()
        {
            StartOfflineMatch();
            VrDashboardHud hud = Object.FindObjectOfType<VrDashboardHud>();
            hud.PauseButton.onClick.Invoke();
            Assert.Contains("window DashboardWindow(Clone): VrPauseMenu", Run("wait 0.1"));
            Assert.False(GameState.Instance.LocalPlayerState.Controller.InputEnabled);
            hud.PauseButton.onClick.Invoke();
            // A second pause press while already paused must not open another pause menu.
            Assert.Single(Object.FindObjectsOfType<Derby.UI.Menus.VR.VrPauseMenu>());
            Assert.DoesNotContain("VrPauseMenu", Run("click ResumeButton"));
            Assert.True(GameState.Instance.LocalPlayerState.Controller.InputEnabled);
            hud.PauseButton.onClick.Invoke();
            string screen = Run("click QuitButton");
            Assert.DoesNotContain("Exception", Log.ToString());
            Assert.Contains("window FaceWindow(Clone): VrMessageBox", screen);
            Assert.Contains("TitleText: Disconnected", screen);
            Assert.Contains("MessageText: You paused the game during gameplay.", screen);
            // The main_menu ad is asked for only once the disconnect message closes, which happens
            // within 3 seconds.
            Assert.DoesNotContain("ad asked for: main_menu", Log.ToString());
            Assert.DoesNotContain("VrMessageBox", Run("wait 3"));
            Assert.Contains("ad asked for: main_menu", Log.ToString());
        }
    }
}
