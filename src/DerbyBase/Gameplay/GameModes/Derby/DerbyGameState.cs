/*
 * Derby-specific game state: ranks every DerbyPlayerState in the scene by score, exposes round
 * timing, and gets the score menu prefab from the current game mode.
 */
using System.Collections.Generic;
using System.Linq;
using AlvoLor.Gameplay.GameType;
using AlvoLor.Networking;
using AlvoLor.Networking.Lobby.GamePlay;
using DerbyBase.Gameplay.GameModes.Derby.Hud;
using DerbyBase.Player;
using DerbyBase.UI.Menus;

namespace DerbyBase.Gameplay.GameModes.Derby
{
    public class DerbyGameState : GameState
    {
        public new static DerbyGameState Instance
        {
            // Null when the current game state is of another type.
            get { return GameState.Instance as DerbyGameState; }
        }

        public List<DerbyPlayerState> Rankings
        {
            // Scans the scene on every call; players with equal scores keep the order
            // FindObjectsOfType returned, because the sort is stable.
            get { return FindObjectsOfType<DerbyPlayerState>().OrderByDescending(player => player.Score).ToList(); }
        }

        public DerbyHudPart DerbyHudPart { get; set; }

        public float RoundStartTime { get; set; }

        public float RoundEndTime { get; set; }

        public float ReturnToLobbyTime { get; set; } = -1;

        public int LocalPlayerRanking
        {
            get { return GetRankingPosition(LocalPlayerState); }
        }

        public bool HasCountdownEnded
        {
            // The GO sprite stays up for 1.5 s after the countdown.
            get { return NetplayManager.Time >= RoundStartTime + 1.5f; }
        }

        public int GetRankingPosition(PlayerState player)
        {
            // One-based: with scores 10, 7 and 3, the last player gets 3, and a player not in the
            // list gets 0.
            return Rankings.IndexOf(player as DerbyPlayerState) + 1;
        }

        public ScoreMenu GetScoreMenuPrefab()
        {
            return DerbyGameMode.Instance.ScoreMenuPrefab;
        }
    }
}
