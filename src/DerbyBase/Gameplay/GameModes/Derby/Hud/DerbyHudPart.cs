/*
 * Refreshes the round timer and the local player's rank every frame from DerbyGameState.
 */
using AlvoLor.Networking;
using AlvoLor.UI.Components.Minimap;
using UnityEngine;
using UnityEngine.UI;

namespace DerbyBase.Gameplay.GameModes.Derby.Hud
{
    public class DerbyHudPart : MonoBehaviour
    {
        public Image ContactTimerBar;
        public Text TimeLeftText;
        public Text RankingPositionText;
        public Button PauseButton;
        public Minimap Minimap;

        protected virtual void Update()
        {
            DerbyGameState gameState = DerbyGameState.Instance;
            // Rounded up and floored at zero, so 75.2 s left shows 1:16 and a finished round shows
            // 0:00.
            int timeLeft = Mathf.CeilToInt(Mathf.Max(gameState.RoundEndTime - NetplayManager.Time, 0));
            TimeLeftText.text = string.Format("{0}:{1:00}", timeLeft / 60, timeLeft % 60);
            // Shown as rank over player count, for example 2/5.
            RankingPositionText.text = gameState.LocalPlayerRanking + "/" + gameState.Rankings.Count;
        }
    }
}
