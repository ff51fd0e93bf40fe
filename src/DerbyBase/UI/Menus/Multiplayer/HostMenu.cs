/*
 * Menu that starts hosting a derby match: the start button hosts the first level of the level
 * rotation with the DerbyGameMode. StartLobby fills the default server settings with the player's
 * name, the level's scene file and fresh derby rules. It limits practice games to one player
 * before asking NetplayManager to start the host.
 */
using AlvoLor.Gameplay.GameType;
using AlvoLor.Networking;
using AlvoLor.UI.Menus;
using AlvoLor.World;
using DerbyBase.Gameplay;
using DerbyBase.Gameplay.GameModes.Derby;
using DerbyBase.Progression;
using UnityEngine.UI;

namespace DerbyBase.UI.Menus.Multiplayer
{
    public class HostMenu : Menu
    {
        public enum HostMode
        {
            Practice,
            Friends
        }

        public Button StartButton;

        public HostMode Mode { get; set; }

        public SceneInfo SelectedLevel
        {
            get { return DerbyGameTypeManager.Instance.LevelRotation.Levels[0]; }
        }

        protected override void Awake()
        {
            base.Awake();
            StartButton.onClick.AddListener(OnStartClicked);
        }

        private void OnStartClicked()
        {
            StartLobby(GameTypeManager.GetGameMode<DerbyGameMode>(), SelectedLevel);
        }

        public void StartLobby(GameMode gameMode, SceneInfo level)
        {
            ServerSettings settings = ServerSettings.GetDefault();
            settings.Name = DerbyPlayerProfile.Instance.PlayerName;
            settings.Scene = level.FileName;
            settings.GameMode = gameMode;
            settings.GameRules = new DerbyGameRules();
            // Friends mode keeps the default player limit.
            if (Mode == HostMode.Practice)
            {
                settings.MaxPlayers = 1;
            }
            NetplayManager.StartHost(settings);
        }
    }
}
