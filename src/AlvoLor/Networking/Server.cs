/*
 * Hosts a match: the constructor makes this the instance reachable through Instance and listens on
 * port 7777. ChangeSettings stores new settings and replaces the running game mode with a fresh
 * copy of the settings' prefab. Shutdown tears down the match, the game mode and the listener.
 */
using AlvoLor.Gameplay.GameType;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;

namespace AlvoLor.Networking
{
    public class Server
    {
        private GameMode gameMode;

        public static Server Instance { get; private set; }

        public ServerSettings Settings { get; private set; }

        public Server()
        {
            Instance = this;
            NetworkServer.Listen(7777);
        }

        public void ChangeSettings(ServerSettings settings)
        {
            Settings = settings;
            // The scene loads when the named scene differs from the active one, and also whenever
            // a game mode already runs, even if the name matches.
            if (gameMode != null || settings.Scene != World.SceneManager.ActiveScene.name)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(settings.Scene);
            }
            if (gameMode != null)
            {
                Object.Destroy(gameMode.gameObject);
            }
            gameMode = Object.Instantiate(settings.GameMode);
        }

        public void Shutdown()
        {
            // Shutdown reads Settings, so ChangeSettings must have run first; otherwise Settings
            // is null here.
            if (Settings.MatchInfo != null)
            {
                NetworkMatch.DestroyMatch(Settings.MatchInfo.networkId);
            }
            if (gameMode != null)
            {
                Object.Destroy(gameMode.gameObject);
            }
            NetworkServer.Shutdown();
            Instance = null;
        }
    }
}
