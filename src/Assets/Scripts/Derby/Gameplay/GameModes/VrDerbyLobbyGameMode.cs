/*
 * Shows the lobby menu right after the base lobby game mode has started.
 */
using AlvoLor.Networking.Lobby.GamePlay;
using Derby.UI;

namespace Derby.Gameplay.GameModes
{
    public class VrDerbyLobbyGameMode : LobbyGameMode
    {
        protected override void Start()
        {
            base.Start();
            MainMenuManager.ShowLobbyMenu();
        }
    }
}
