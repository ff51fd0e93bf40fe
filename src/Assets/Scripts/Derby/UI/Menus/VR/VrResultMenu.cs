/*
 * Builds the end-of-game results screen on wake. It reads the ranking from the derby game state,
 * clones a hidden row template once per player in rank order, and names the first-ranked player as
 * the winner. It sets MainMenuManager.SuppressDisconnectMessage whether or not a game state
 * exists.
 */
using AlvoLor.Progression.Achievements;
using AlvoLor.Progression.Challenges;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DerbyBase.Actors.Cars.Derby;
using DerbyBase.Social;
using DerbyBase.Gameplay.GameModes.Deathmatch.Menus;
using AlvoLor.Networking.Lobby.GamePlay;
using DerbyBase.Gameplay.GameModes.Derby;
using DerbyBase.Gameplay.Score;
using AlvoLor.Gameplay.Scoring;
using DerbyBase.UI.Menus;
using AlvoLor.UI;
using AlvoLor.Core;
using DerbyBase.Player;
using Derby.Gameplay.GameModes;
using Derby.UI;

namespace Derby.UI.Menus.VR
{
    public class VrResultMenu : ScoreMenu
    {
        public RectTransform RowsRoot;
        public DeathmatchResultRow RowTemplate;
        public Text WinnerText;
        public Text ReturnTimeText;

        private List<DeathmatchResultRow> rows;
        private List<DerbyPlayerState> playersByScore;
        private DerbyPlayerState winningPlayer;

        public List<DeathmatchResultRow> Rows
        {
            get { return rows; }
        }

        protected override void Awake()
        {
            base.Awake();
            DisableBackButton = true;
            // The template stays hidden and serves only as the source for clones, each of which is
            // activated on its own.
            RowTemplate.gameObject.SetActive(false);
            rows = new List<DeathmatchResultRow>();

            DerbyGameState gameState = DerbyGameState.Instance;
            
            if(gameState != null)
            {
                playersByScore = gameState.Rankings;
                // The first entry of Rankings is taken as the winner, so the list is expected to
                // be ordered best first and to hold at least one player.
                winningPlayer = playersByScore[0];
                CreateRows();
                WinnerText.text = winningPlayer.isLocalPlayer ? "You won!" : string.Format("{0} won the game!", winningPlayer.Name.ToRichText());
            }

            MainMenuManager.SuppressDisconnectMessage = true;
        }

        protected void CreateRows()
        {
            for(int i = 0; i < playersByScore.Count; ++i)
            {
                CreateRow(playersByScore[i], i);
            }
        }

        private void CreateRow(DerbyPlayerState player, int playerRankIndex)
        {
            DeathmatchResultRow row = Instantiate(RowTemplate);
            row.name = "Row_" + player.Name;
            RectTransform rt = row.GetComponent<RectTransform>();
            // Passing false keeps the clone's local layout values instead of preserving its world
            // position.
            rt.SetParent(RowsRoot, false);
            // Ranks are shown one-based, so index 0 becomes rank 1.
            row.SetPlayer(player, playerRankIndex + 1);
            row.gameObject.SetActive(true);
            rows.Add(row);
        }
    }
}
