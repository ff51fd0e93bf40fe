/*
 * Switches the server between lobby settings and a pending match. Start saves the server's current
 * settings as the lobby's and, after MatchStartDelay seconds (5 by default), applies and clears
 * PendingServerSettings; ReturnToLobby stores match settings as pending and restores the saved
 * lobby settings.
 */
using System.Collections;
using AlvoLor.Gameplay.GameType;
using UnityEngine;

namespace AlvoLor.Networking.Lobby.GamePlay
{
    public class LobbyGameMode : GameMode
    {
        public float MatchStartDelay = 5;

        private static ServerSettings lobbySettings;

        public static ServerSettings PendingServerSettings { get; set; }

        protected virtual void Start()
        {
            lobbySettings = Server.Instance.Settings;
            StartCoroutine(StartPendingMatch());
        }

        public static void ReturnToLobby(ServerSettings matchSettings)
        {
            PendingServerSettings = matchSettings;
            Server.Instance.ChangeSettings(lobbySettings);
        }

        private IEnumerator StartPendingMatch()
        {
            yield return new WaitForSeconds(MatchStartDelay);
            ServerSettings settings = PendingServerSettings;
            PendingServerSettings = null;
            Server.Instance.ChangeSettings(settings);
        }
    }
}
