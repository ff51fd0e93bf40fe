/*
 * End-of-round menu that alternates with the game's score menu. The left arrow opens the score
 * menu and the right arrow closes it. After the round-end sequence, the score menu opens by itself
 * two seconds later unless a tutorial is running. The button row offers quit, find-new-match, and
 * a lobby button whose action depends on DerbyGameState.ReturnToLobbyTime. A negative time makes
 * that button restart the round or, with level rotation, move the server to the next level.
 */
using System.Collections;
using DerbyBase.Gameplay;
using DerbyBase.Gameplay.GameModes;
using DerbyBase.Gameplay.GameModes.Derby;
using DerbyBase.Tutorial;
using DerbyBase.UI.Menus;
using DerbyBase.UI.Menus.RoundEnd;
using AlvoLor.Gameplay.GameType;
using AlvoLor.Networking;
using AlvoLor.UI;
using AlvoLor.UI.Components;
using AlvoLor.World;
using UnityEngine;
using UnityEngine.Networking;
using AlvoLor.UI.Menus;

namespace Derby.UI.Menus {
    public class DerbyMatchResultMenu : RoundEndMenu {
        public NpButton ArrowLeft;
        public NpButton ArrowRight;
        public NpButton QuitButton;
        public NpButton LobbyButton;
        public NpButton FindNewMatchButton;
        public RectTransform[] Exclude;
        public RectTransform ButtonsRoot;
        public RectTransform LevelProgressionBox;
        public RectTransform ChallengesBox;

        /// <summary>
        /// Read in Awake only when ReturnToLobbyTime is negative. It sets both the lobby button's
        /// label and what OnLobbyButtonClicked does.
        /// </summary>
        private bool isUsingLevelRotation;
        /// <summary>
        /// Ensures the Exclude reparenting in ShowScoreMenu happens only once.
        /// </summary>
        private bool hasUnhookedComponents;

        public bool IsNavigationEnabled { get; private set; }

        protected override void Awake() {
            base.Awake();
            ArrowRight.onClick.AddListener(OnRightArrowClicked);
            ArrowLeft.onClick.AddListener(OnLeftArrowClicked);
            QuitButton.onClick.AddListener(OnQuitButtonClicked);
            LobbyButton.onClick.AddListener(OnLobbyButtonClicked);
            FindNewMatchButton.onClick.AddListener(OnFindNewMatchButtonClicked);

            UiEffects.Pulsate(ArrowLeft.image, 1.3f, float.PositiveInfinity, Vector3.one * 1.2f);
            UiEffects.Pulsate(ArrowRight.image, 1.3f, float.PositiveInfinity, Vector3.one * 1.2f);

            var gameState = DerbyGameState.Instance;
            if (gameState != null) {
                // A non-negative ReturnToLobbyTime shows the lobby countdown. Find-new-match also
                // requires that this process is not running a server.
                ReturnToLobbyCountdownRoot.gameObject.SetActive(gameState.ReturnToLobbyTime >= 0);
                FindNewMatchButton.gameObject.SetActive(gameState.ReturnToLobbyTime >= 0 && !NetworkServer.active);
                if (gameState.ReturnToLobbyTime < 0) {
                    ServerSettings serverSettings = Server.Instance.Settings;
                    // Null rules leave level rotation off, so the button reads Restart.
                    DerbyGameRules derbyGameRules = (DerbyGameRules)serverSettings.GameRules;
                    isUsingLevelRotation = derbyGameRules != null && derbyGameRules.UseLevelRotation;
                    LobbyButton.Text.text = isUsingLevelRotation ? "Continue" : "Restart";
                }
            }

            // The button row stays hidden until ShowScoreMenu reveals it.
            ButtonsRoot.gameObject.SetActive(false);
        }

        /// <summary>
        /// Gets the next scene and game mode in the rotation from DerbyGameMode, writes them into
        /// the server settings, and passes those settings back to the server through
        /// ChangeSettings.
        /// </summary>
        private static void GoToNextLevelPractice() {
            ServerSettings serverSettings = Server.Instance.Settings;
            DerbyGameRules derbyGameRules = (DerbyGameRules)serverSettings.GameRules;

            SceneInfo currentSceneInfo;
            GameMode newGameMode;
            DerbyGameMode.AdvanceLevelRotation(derbyGameRules, serverSettings.GameMode, out currentSceneInfo, out newGameMode);

            serverSettings.GameMode = newGameMode;
            serverSettings.Scene = currentSceneInfo.FileName;

            Server.Instance.ChangeSettings(serverSettings);
        }

        private void OnRightArrowClicked() {
            CloseScoreMenu();
        }

        private void OnLeftArrowClicked() {
            ShowScoreMenu();
        }

        private void OnQuitButtonClicked() {
            NetplayManager.Disconnect();
        }

        /// <summary>
        /// With a negative ReturnToLobbyTime the level rotation advances, or the round restarts.
        /// Otherwise the player waits for the return to the lobby, so the buttons are swapped for
        /// the waiting text.
        /// </summary>
        private void OnLobbyButtonClicked() {
            if (DerbyGameState.Instance.ReturnToLobbyTime < 0) {
                if (isUsingLevelRotation) {
                    GoToNextLevelPractice();
                    return;
                }

                DerbyGameMode.Instance.StartRound();
                return;
            }

            ButtonsRoot.gameObject.SetActive(false);
            WaitingForServerText.gameObject.SetActive(true);
        }

        protected virtual void OnFindNewMatchButtonClicked() {
            NetplayManager.Disconnect();
        }

        /// <summary>
        /// Gaining focus shows only the left arrow, which opens the score menu.
        /// </summary>
        public override void OnGainedFocus() {
            base.OnGainedFocus();
            UpdateNavigation(true, true);
        }

        /// <summary>
        /// Losing focus shows only the right arrow, which closes the score menu.
        /// </summary>
        public override void OnLostFocus() {
            base.OnLostFocus();
            UpdateNavigation(true, false);
        }

        protected override void OnDone() {
            base.OnDone();

            if (!TutorialManager.IsTutorialInProgress) {
                // Show the round score menu after a short delay.
                StartCoroutine(ShowScoreMenuDelayed());
            }
        }

        /// <summary>
        /// Passing false for isChangingState makes UpdateNavigation pick the arrow from whether
        /// this menu's object is active in the hierarchy.
        /// </summary>
        public void SetNavigationEnabled(bool isNavigationEnabled) {
            IsNavigationEnabled = isNavigationEnabled;
            UpdateNavigation(false, false);
        }

        /// <summary>
        /// On first use, the Exclude transforms are moved from under this menu to its parent. If
        /// the active menu already has the score menu's type, it is returned. Otherwise the buttons
        /// appear unless the waiting text is showing, and the new score menu gets a reference back
        /// to this menu.
        /// </summary>
        public Menu ShowScoreMenu() {
            if (!hasUnhookedComponents) {
                foreach (RectTransform rectTransform in Exclude) {
                    rectTransform.SetParent(RectTransform.parent);
                }

                hasUnhookedComponents = true;
            }

            SetNavigationEnabled(true);
            ScoreMenu scoreMenuPrefab = DerbyGameState.Instance.GetScoreMenuPrefab();
            Menu activeMenu = MenuManager.MainWindow.ActiveMenu;
            if (activeMenu.GetType() == scoreMenuPrefab.GetType()) {
                return activeMenu;
            }

            if (!WaitingForServerText.gameObject.activeSelf) {
                ButtonsRoot.gameObject.SetActive(true);
            }

            ScoreMenu scoreMenu = MenuManager.ActivateMenuByPrefab(scoreMenuPrefab);
            scoreMenu.RoundEndMenu = this;
            return scoreMenu;
        }

        private IEnumerator ShowScoreMenuDelayed() {
            yield return new WaitForSeconds(2);
            ShowScoreMenu();
        }

        /// <summary>
        /// Closes whatever is on top of the main window, provided it is not this menu.
        /// </summary>
        public void CloseScoreMenu() {
            Menu scoreMenu = MenuManager.MainWindow.ActiveMenu;
            if (scoreMenu == this) {
                return;
            }

            scoreMenu.Close();
        }

        private IEnumerator DelayedCloseScoreMenu() {
            yield return new WaitForSeconds(5);
            CloseScoreMenu();
        }

        /// <summary>
        /// Both arrows are hidden while navigation is off or a tutorial runs; otherwise exactly one
        /// arrow is shown.
        /// </summary>
        private void UpdateNavigation(bool isChangingState, bool newIsEnabled) {
            if (!IsNavigationEnabled || TutorialManager.IsTutorialInProgress) {
                ArrowLeft.gameObject.SetActive(false);
                ArrowRight.gameObject.SetActive(false);
                return;
            }

            bool isScoreMenuActive = isChangingState ? newIsEnabled : gameObject.activeInHierarchy;
            ArrowLeft.gameObject.SetActive(isScoreMenuActive);
            ArrowRight.gameObject.SetActive(!isScoreMenuActive);
        }
    }
}
