/*
 * Dashboard HUD for the VR derby car. Each frame it refreshes the health bar, round timer, ranking
 * text and start countdown from the game state. Each updater caches the last value shown and
 * touches the UI only when it changes, so the ranking pop and countdown pulse play once per
 * change. OnStacked sets the window's canvas camera. The pause handler opens a pause menu on the
 * car's dashboard when input is enabled and no dashboard menu is open.
 */
using DerbyBase.Gameplay.GameModes.Derby;
using Derby.Actors.Cars;
using Derby.UI.Menus.VR;
using AlvoLor.Gameplay.GameType;
using AlvoLor.Networking;
using AlvoLor.UI;
using AlvoLor.UI.Components.Minimap;
using AlvoLor.UI.Menus;
using UnityEngine;
using UnityEngine.UI;

namespace Derby.UI.HudParts {
    public class VrDashboardHud : Menu {
        public Minimap Minimap;
        public Image HealthBar;
        public Image CountdownImage;
        public Text RoundTimeText;
        public Text RankingPositionText;
        public Button PauseButton;
        public Sprite[] CountdownSprites;
        public Sprite CountdownGoSprite;

        /// <summary>
        /// The cached values start at zero, so a value that is still zero on the first frames, such
        /// as a 0/0 ranking, is not drawn until it changes.
        /// </summary>
        private float prevHealthPerc;
        private int prevTimeLeft;
        private int prevCountdownSecond;
        private int prevTotalPlayers;
        private int prevLocalPlayerRanking;

        protected override void Awake() {
            base.Awake();
            PauseButton.gameObject.SetActive(false);
            PauseButton.onClick.AddListener(OnPauseButtonClicked);
            CountdownImage.enabled = false;
        }

        public override void OnStacked() {
            base.OnStacked();
            // The window's Canvas is given the current main camera as its world camera each time
            // this menu is stacked.
            Canvas canvas = View.Window.GetComponent<Canvas>();
            canvas.worldCamera = Camera.main;
        }

        protected override void Update() {
            base.Update();
            UpdateHealth();
            UpdateRoundTime();
            UpdateRanking();
            UpdateCountdown();
        }

        private void UpdateHealth() {
            var localPlayerPawn = GameState.Instance.LocalPlayerPawn;
            if (localPlayerPawn == null) {
                return;
            }

            // Health becomes a 0–1 fraction: 75 of 100 gives 0.75. Casting to float first keeps
            // the fraction when both values are integers. Changes smaller than 0.001 leave the bar
            // as it is.
            float healthPerc = (float)localPlayerPawn.Health / localPlayerPawn.MaxHealth;

            // Has the health level changed?
            if (Mathf.Abs(healthPerc - prevHealthPerc) < 0.001f) {
                return;
            }

            // Update the health and parts.
            HealthBar.fillAmount = healthPerc;
            prevHealthPerc = healthPerc;
        }

        private void UpdateRoundTime() {
            var gameState = DerbyGameState.Instance;
            float endTime = gameState.RoundEndTime;
            float currentTime = NetplayManager.Time;
            // Clamped at zero so the timer never goes negative. The ceiling makes 61.2 seconds
            // count as 62.
            float timeLeft = Mathf.Max(endTime - currentTime, 0f);
            int timeLeftRounded = Mathf.CeilToInt(timeLeft);
            if (timeLeftRounded == prevTimeLeft) {
                return;
            }

            prevTimeLeft = timeLeftRounded;
            // At 61.2 s, minutes is 1 and the ceiling of 1.2 is 2, giving 1:02. At 119.4 s, the
            // ceiling of 59.4 is 60, which rolls over to 2:00.
            int minutes = (int)timeLeft / 60;
            int roundedSeconds = Mathf.CeilToInt(timeLeft % 60);
            if (roundedSeconds == 60) {
                roundedSeconds = 0;
                minutes += 1;
            }

            RoundTimeText.text = $"{minutes}:{roundedSeconds:00}";
        }

        /// <summary>
        /// Only a change in player count or local rank rewrites the text and replays the pop.
        /// Earlier UI coroutines on the text are stopped first, so the 0.3-second scale effects do
        /// not overlap.
        /// </summary>
        private void UpdateRanking() {
            var gameState = DerbyGameState.Instance;

            // Have the rankings changed?
            if (prevTotalPlayers == gameState.Rankings.Count && prevLocalPlayerRanking == gameState.LocalPlayerRanking) {
                return;
            }

            // Update the rankings.
            prevTotalPlayers = gameState.Rankings.Count;
            prevLocalPlayerRanking = gameState.LocalPlayerRanking;
            RankingPositionText.text = $"{prevLocalPlayerRanking}/{prevTotalPlayers}";

            Transform trans = RankingPositionText.transform;
            var coroutine = UiEffects.FadeIn(0.3f, new Vector3(3, 3, 3),
                (alpha, scale) => trans.localScale = scale, null);
            UiManager.StopUiCoroutines(RankingPositionText.gameObject);
            UiManager.StartUiCoroutine(coroutine, RankingPositionText.gameObject);
        }

        /// <summary>
        /// Nothing here is updated once the game state reports the countdown as ended.
        /// </summary>
        private void UpdateCountdown() {
            var gameState = DerbyGameState.Instance;

            // Has the game already started?
            if (gameState.HasCountdownEnded) {
                return;
            }

            // Has the countdown ended?
            float timeLeft = gameState.RoundStartTime - NetplayManager.Time;
            // The GO sprite stays up for one second after the start time; once timeLeft reaches -1
            // the image is hidden.
            if (timeLeft <= -1) {
                CountdownImage.enabled = false;
                return;
            }

            if (!CountdownImage.enabled) {
                CountdownImage.enabled = true;
            }

            // Has the countdown second changed?
            int secondCeiled = Mathf.CeilToInt(timeLeft);
            // Each new whole second triggers one pulse. A secondCeiled of 0 covers -1 < timeLeft
            // <= 0, the GO window.
            if (secondCeiled != prevCountdownSecond) {
                PulsateCountdown();
            }
            prevCountdownSecond = secondCeiled;

            // Update the countdown image.
            if (secondCeiled > 0) {
                // Second n uses CountdownSprites[n-1], so 3 uses index 2. Seconds beyond the
                // array's length get a null sprite.
                Sprite countdownSprite = secondCeiled <= CountdownSprites.Length
                    ? CountdownSprites[secondCeiled - 1]
                    : null;
                CountdownImage.sprite = countdownSprite;
            }
            else if (secondCeiled == 0) {
                CountdownImage.sprite = CountdownGoSprite;
            }
        }

        private void PulsateCountdown() {
            // No pulse is started while the HUD is inactive in the hierarchy.
            if (!gameObject.activeInHierarchy) {
                return;
            }

            UiEffects.FadeInOut(CountdownImage, 0.2f, 0.2f, 0.6f, Vector3.one * 2, Vector3.one, null);
        }

        protected virtual void OnPauseButtonClicked() {
            var derbyGameState = DerbyGameState.Instance;

            // Does nothing while the local player's input is disabled or the pawn is not a
            // VrDerbyCar.
            var localPlayerState = derbyGameState.LocalPlayerState;
            if (!localPlayerState.Controller.InputEnabled) {
                return;
            }

            var derbyVrCar = derbyGameState.LocalPlayerPawn as VrDerbyCar;
            if (derbyVrCar == null) {
                return;
            }

            var dashboardWindow = derbyVrCar.VrDerbyCarVisuals.DashboardWindow;
            if (dashboardWindow != null && dashboardWindow.ActiveMenu != null) {
                // A menu is already open on the dashboard.
                return;
            }

            derbyVrCar.VrDerbyCarVisuals.ActivateDashboardMenu<VrPauseMenu>();
        }
    }
}
