/*
 * Runs the main-menu scene. On wake it spawns a preview car from the profile's selected car,
 * starts a random music track, and hooks client and ad-video events. On start it activates the car
 * and routes the player to the title screen, a disconnect message or an ad. The static CarPrefab
 * and CarInstance properties read the single Instance, and SetCarPrefab swaps the preview car.
 * While an ad video plays, music is muted and the door UI ignores raycasts. Both come back after
 * the video, and the music also returns if the manager is destroyed first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DerbyBase.Actors.Cars.Derby;
using DerbyBase.Progression;
using Derby.Actors;
using Derby.UI.Menus;
using Derby.UI.Menus.VR;
using Derby.VR.UI.Menus;
using AlvoLor.Ads;
using AlvoLor.Audio;
using AlvoLor.Core;
using AlvoLor.Networking;
using AlvoLor.Networking.StateSyncing;
using AlvoLor.UI;
using AlvoLor.UI.Menus;
using AlvoLor.VR;
using AlvoLor.VR.Wrappers;
using AlvoLor.World.Actors;
using AlvoLor.World.Actors.Pawns.Vehicles.Cars.Default.Components;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Derby.UI {
    public class MainMenuManager : Manager<MainMenuManager> {
        /// <summary>
        /// Placement name used both to look up the placement and to show the ad in ShowAd.
        /// </summary>
        private const string MainMenuAdName = "main_menu";

        /// <summary>
        /// Static, so the value outlives this instance. The title screen is shown only on the first
        /// Redirect unless ReturnToTitleScreen resets this flag.
        /// </summary>
        private static bool hasTitleScreenBeenShown;
        /// <summary>
        /// One-shot flag read in AwakeManager: when it is set, the title screen is shown again on
        /// the next Redirect, and the flag is cleared.
        /// </summary>
        public static bool ReturnToTitleScreen;
        /// <summary>
        /// One-shot flag: the next ShowDisconnectMessage call clears it and returns false without
        /// showing anything.
        /// </summary>
        public static bool SuppressDisconnectMessage;

        public GameObject VrMenusRoot;
        public CubeSettings AdCube;
        public Transform CarSpawnPoint;
        public Transform PlayerSpawnPoint;
        public CameraLookController CameraLookController;
        public VrMoreGamesMenu MoreGamesMenu;
        public GraphicRaycaster DoorsGraphicRaycaster;
        public AlvoLor.UI.Window MainMenuWindow;
        public List<AudioClip> MusicClips;

        private VrMainMenu mainMenu;

        /// <summary>
        /// Set when an ad video starts, so the volume saved in previousMusicVolume is restored
        /// once, whether the video ends first or OnDestroy runs first.
        /// </summary>
        private bool isAudioRestorePending;
        private float previousMusicVolume = 0.5f;

        private DerbyCar carPrefab;
        private DerbyCar carInstance;
        /// <summary>
        /// Assigning goes through SetCarPrefab, so the same prefab again does nothing and a
        /// different one replaces the spawned preview car.
        /// </summary>
        public static DerbyCar CarPrefab {
            get => Instance.carPrefab;
            set => SetCarPrefab(value);
        }
        public static DerbyCar CarInstance {
            get => Instance.carInstance;
            private set => Instance.carInstance = value;
        }

        protected override void AwakeManager() {
            base.AwakeManager();
            
            // Clearing hasTitleScreenBeenShown makes Redirect in StartManager show the title
            // screen again.
            if (ReturnToTitleScreen) {
                hasTitleScreenBeenShown = false;
                ReturnToTitleScreen = false;
            }

            // Instantiate the new derby car depending on the selected prefab.
            DerbyCar carPrefab = DerbyPlayerProfile.Instance.SelectedCar;
            // The current prefab is null on a fresh instance, so any non-null selection spawns a
            // car here. StartManager later activates it.
            SetCarPrefab(carPrefab);

            // An empty list means no music. Otherwise one clip is picked uniformly: with three
            // clips the index is 0, 1 or 2, since the int Range maximum is exclusive.
            if (MusicClips.Count > 0) {
                // Play music and categorize it as such.
                AudioClip musicClip = MusicClips[UnityEngine.Random.Range(0, MusicClips.Count)];
                AudioSource musicSource = AudioManager.PlayClip2D(musicClip, true);
                // Music is the category whose volume OnAdVideoStart mutes and
                // UpdateAudioRestoration restores.
                AudioCategorizer audioCategorizer = musicSource.TryAddComponent<AudioCategorizer>();
                audioCategorizer.Category = AudioCategory.Music;
            }

            NetplayManager.OnClientStarted += OnClientStarted;
            NetplayManager.OnClientStopped += OnClientStopped;

            // The ad cube must have an AdvrEventSystem among its children. Its start and end
            // events drive the music muting and the door lockout.
            AdvrEventSystem advrEventHandler = AdCube.GetComponentInChildren<AdvrEventSystem>();
            advrEventHandler.OnVideoStart += OnAdVideoStart;
            advrEventHandler.OnVideoEnded += OnVideoEnded;
        }

        /// <summary>
        /// Activates the preview car spawned in AwakeManager, then lets Redirect decide which menu
        /// or popup to show.
        /// </summary>
        protected override void StartManager() {
            // Enable the car.
            carInstance.gameObject.SetActive(true);

            Redirect();
        }

        /// <summary>
        /// Polls each frame for Escape or the VR viewer's back button. The title screen opens only
        /// when no matchmaker command is running, no client or server is active, and the main
        /// window has no active menu.
        /// </summary>
        protected virtual void Update() {
            bool backButtonPressed = false;
            // The back button is read only when a GVR wrapper and its viewer exist; otherwise only
            // Escape counts.
            GvrWrapper gvrWrapper = GvrWrapper.Instance;
            if (gvrWrapper != null && gvrWrapper.Viewer != null) {
                backButtonPressed = gvrWrapper.Viewer.BackButtonPressed;
            }

            // Does the mainMenu currentMatchmakerCommand exist and is running, or we are running a server or client?
            bool isCommandRunning = mainMenu != null && mainMenu.CurrentMatchmakerCommand != null && mainMenu.CurrentMatchmakerCommand.IsRunning;
            bool isNetworkActive = NetworkClient.active || NetworkServer.active;
            bool disablePopupMenu = isCommandRunning || isNetworkActive;

            // Are we pressing escape?
            if (Input.GetKeyDown(KeyCode.Escape) || backButtonPressed) {
                // If nothing is running and no menu is open, open the title screen.
                if (!disablePopupMenu) {
                    var window = MenuManager.MainWindow;
                    if (window == null || window.ActiveMenu == null) {
                        MenuManager.ActivateMenu<TitleScreenMenu>();
                    }
                }
            }
        }

        /// <summary>
        /// Restores the music volume saved by OnAdVideoStart and saves the volumes. Clearing the
        /// pending flag makes a second call, such as OnDestroy after OnVideoEnded, do nothing.
        /// </summary>
        private void UpdateAudioRestoration() {
            if (!isAudioRestorePending) {
                return;
            }
            
            isAudioRestorePending = false;
            AudioManager.SetVolume(AudioCategory.Music, previousMusicVolume);
            AudioManager.SaveVolumes();
        }

        /// <summary>
        /// Returns true only when a message box was shown. Redirect shows an ad on false; on true
        /// the ad waits until the box closes. Checks run in order: suppression flag, a real reason,
        /// then no active connection.
        /// </summary>
        private bool ShowDisconnectMessage() {
            if (SuppressDisconnectMessage) {
                SuppressDisconnectMessage = false;
                return false;
            }
            
            // Has a disconnect reason been set?
            if (!HasDisconnectReason()) {
                return false;
            }

            // Are we still connected?
            if (NetworkClient.active || NetworkServer.active) {
                return false;
            }

            // Show the disconnect message.
            string message;
            // Kicked gets the host-disconnected text and UserKicked the removed-player text. Any
            // other reason except ServerRestart and None, which are filtered out earlier, gets the
            // generic network text.
            switch (Client.DisconnectReason) {
                case DisconnectReason.Kicked:
                    message = "The host disconnected.";
                    break;
                case DisconnectReason.UserKicked:
                    message = "You were kicked from the game.";
                    break;
                case DisconnectReason.Pause:
                    message = "You paused the game during gameplay.";
                    break;
                default:
                    message = "You were disconnected due to a network problem.";
                    break;
            }
            VrMessageBox disconnectMessageBox = VrDerbyMenuManager.ActivateVrMessageBox("Disconnected", message, 3);
            disconnectMessageBox.OnClosed += OnDisconnectMessageBoxClosed;

            // Clear the disconnect reason in preparation for future disconnects.
            Client.DisconnectReason = DisconnectReason.None;
            return true;
        }

        /// <summary>
        /// ServerRestart and None both count as no reason, so a server restart returns to the menu
        /// without a message.
        /// </summary>
        private static bool HasDisconnectReason() {
            return Client.DisconnectReason != DisconnectReason.ServerRestart
                   && Client.DisconnectReason != DisconnectReason.None;
        }

        /// <summary>
        /// While a client or server is active nothing is shown. Otherwise the main menu comes
        /// first. Then the title screen appears on the first visit; on later visits a disconnect
        /// message appears, or else an ad.
        /// </summary>
        private void Redirect() {
            if (NetworkClient.active || NetworkServer.active) {
                return;
            }

            ShowMainMenu();

            if (!hasTitleScreenBeenShown) {
                MenuManager.ActivateMenu<TitleScreenMenu>();
                hasTitleScreenBeenShown = true;
            }
            else {
                bool hasDisconnectMessage = ShowDisconnectMessage();
                if (!hasDisconnectMessage) {
                    ShowAd();
                }
            }
        }

        /// <summary>
        /// Returns quietly when no placement with this name exists; a failed show is only logged.
        /// </summary>
        private static void ShowAd() {
            Debug.Log("Showing main menu ad...");
            AdPlacement adPlacement = AdManager.GetAdPlacement(MainMenuAdName);
            if (adPlacement == null) {
                return;
            }

            string error;
            bool success = AdManager.ShowAd(MainMenuAdName, out error);
            if (!success) {
                Debug.LogFormat("Could not show main menu ad: {0}", error);
            }
        }

        /// <summary>
        /// The same prefab keeps the current instance. Otherwise the old instance is destroyed and
        /// the new prefab is instantiated at CarSpawnPoint. The new car's NetworkIdentity and
        /// StateSynchronizer are disabled, and its engine audio is turned off when it has a
        /// CarAudio.
        /// </summary>
        public static void SetCarPrefab(DerbyCar newCarPrefab) {
            if (newCarPrefab == Instance.carPrefab) {
                return;
            }

            DestroyCarInstance();

            // Instantiate the new car using the newly assigned prefab.
            Instance.carPrefab = newCarPrefab;
            CarInstance = Instantiate(
                CarPrefab,
                Instance.CarSpawnPoint.position,
                Instance.CarSpawnPoint.rotation);
            CarInstance.NetworkIdentity.enabled = false;
            CarInstance.GetComponent<StateSynchronizer>().enabled = false;

            // Disable the car's sound effects.
            CarAudio carAudio = CarInstance.CarAudio;
            if (carAudio != null) {
                carAudio.SetEngineAudioEnabled(false);
            }
        }

        /// <summary>
        /// Re-reads the profile's selected car; if it matches the current prefab nothing is
        /// respawned.
        /// </summary>
        public static void ResetCar() {
            SetCarPrefab(DerbyPlayerProfile.Instance.SelectedCar);
        }

        /// <summary>
        /// Unity's Destroy takes effect at the end of the frame. SetCarPrefab overwrites
        /// CarInstance right after this call.
        /// </summary>
        private static void DestroyCarInstance() {
            if (CarInstance == null) {
                return;
            }

            Destroy(CarInstance.gameObject);
        }

        /// <summary>
        /// Keeps the doors non-interactive for four seconds after an ad ends.
        /// </summary>
        private IEnumerator DelayedRestoreDoorsInteractability() {
            yield return new WaitForSeconds(4);
            DoorsGraphicRaycaster.enabled = true;
        }
        
        /// <summary>
        /// Toggles the VR menu root, camera look and the global VR flag together.
        /// </summary>
        public static void SetVrModeEnabled(bool isEnabled) {
            Instance.VrMenusRoot.SetActive(isEnabled);
            SetLookEnabled(isEnabled);
            VrManager.IsVrEnabled = isEnabled;
        }

        /// <summary>
        /// Gyro Y calibration runs only when look is being enabled.
        /// </summary>
        public static void SetLookEnabled(bool isEnabled) {
            CameraLookController cameraLookController = Instance.CameraLookController;
            cameraLookController.enabled = isEnabled;
            if (isEnabled) {
                cameraLookController.LookHandler.CalibrateGyroY();
            }
        }

        public static VrDerbyLobbyMenu ShowLobbyMenu() {
            return ShowMenu<VrDerbyLobbyMenu>();
        }

        /// <summary>
        /// The result is cached in mainMenu, which Update reads to see whether a matchmaker command
        /// is running.
        /// </summary>
        public static VrMainMenu ShowMainMenu() {
            Instance.mainMenu = ShowMenu<VrMainMenu>();
            return Instance.mainMenu;
        }
        
        /// <summary>
        /// If the window's top menu is exactly of type T, it is returned as is; a subclass of T on
        /// top does not count. Otherwise AutoClose is turned off, the menu stack is cleared, and a
        /// new menu is activated from the prefab MenuManager holds for T.
        /// </summary>
        private static T ShowMenu<T>() where T : Menu {
            AlvoLor.UI.Window window = Instance.MainMenuWindow;

            // Is the top menu already the one being requested?
            if (window.ActiveMenu != null && window.ActiveMenu.GetType() == typeof(T)) {
                return (T)window.ActiveMenu;
            }

            window.AutoClose = false;
            window.View.ClearMenuStack();

            // Activate the requested menu.
            T menuPrefab = MenuManager.GetMenuPrefab<T>();
            T menu = window.ActivateMenuByPrefab(menuPrefab);

            // Sync the menu's position with the prefab.
            menu.RectTransform.localPosition = menuPrefab.transform.localPosition;

            return menu;
        }

        /// <summary>
        /// Restores muted music first, in case an ad was still playing. The client event hooks are
        /// removed only when the app is not shutting down.
        /// </summary>
        protected override void OnDestroy() {
            base.OnDestroy();
            UpdateAudioRestoration();
            if (AlvoLorCore.IsShuttingDown) {
                return;
            }

            NetplayManager.OnClientStarted -= OnClientStarted;
            NetplayManager.OnClientStopped -= OnClientStopped;
        }

        private void OnDisconnectMessageBoxClosed() {
            ShowAd();
        }

        private void OnClientStarted() {
        }

        /// <summary>
        /// When a client stops, the main menu replaces whatever menu was showing.
        /// </summary>
        private void OnClientStopped() {
            ShowMainMenu();
        }

        /// <summary>
        /// Saves the current music volume before muting it, and stops the doors from taking
        /// raycasts during the video.
        /// </summary>
        private void OnAdVideoStart() {
            isAudioRestorePending = true;
            previousMusicVolume = AudioManager.GetVolume(AudioCategory.Music);
            AudioManager.SetVolume(AudioCategory.Music, 0);
            DoorsGraphicRaycaster.enabled = false;
        }

        /// <summary>
        /// watchTime is not used. Music comes back immediately; the doors come back after the
        /// four-second coroutine.
        /// </summary>
        private void OnVideoEnded(long watchTime) {
            UpdateAudioRestoration();
            StartCoroutine(DelayedRestoreDoorsInteractability());
        }

        public override bool IsPersistentManager() {
            return false;
        }
    }
}
