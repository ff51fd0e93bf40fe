/*
 * Pause menu that switches off the local player's controller input while it exists and switches it
 * back on when it is destroyed. Resume closes the menu and Quit disconnects from the network game.
 */
using DerbyBase.Gameplay.GameModes.Derby;
using AlvoLor.Networking;
using AlvoLor.UI.Menus;
using UnityEngine.UI;
using AlvoLor.Networking.Lobby.GamePlay;

namespace Derby.UI.Menus.VR
{
    public class VrPauseMenu : Menu
    {
        public Button ResumeButton;
        public Button QuitButton;

        protected override void Awake()
        {
            base.Awake();
            ResumeButton.onClick.AddListener(OnResumeClicked);
            QuitButton.onClick.AddListener(OnQuitClicked);
            PlayerState localPlayer = DerbyGameState.Instance.LocalPlayerState;
            localPlayer.Controller.InputEnabled = false;
        }
        
        private void OnResumeClicked()
        {
            Close();
        }

        private void OnQuitClicked()
        {
            // Quit is made non-interactable first so a second press cannot start another
            // disconnect.
            QuitButton.interactable = false;
            NetplayManager.Disconnect();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            PlayerState localPlayer = DerbyGameState.Instance.LocalPlayerState;
            localPlayer.Controller.InputEnabled = true;
        }
    }
}
