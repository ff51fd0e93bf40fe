using System.Collections;
using AlvoLor.Gameplay.GameType;
using UnityEngine;

namespace AlvoLor.Networking.Lobby.GamePlay
{
    public class LobbyGameMode : GameMode
    {
        public float MatchStartDelay = 5;

        public static ServerSettings PendingServerSettings { get; set; }

        protected virtual void Start()
        {
            StartCoroutine(StartPendingMatch());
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
