/*
 * Fills one result line with a player's rank, name and score; rank 3 is shown as "3." next to the
 * name.
 */
using DerbyBase.Player;
using UnityEngine;
using UnityEngine.UI;

namespace DerbyBase.Gameplay.GameModes.Deathmatch.Menus
{
    public class DeathmatchResultRow : MonoBehaviour
    {
        public Text RankText;
        public Text NameText;
        public Text ScoreText;

        public void SetPlayer(DerbyPlayerState player, int rank)
        {
            RankText.text = rank + ".";
            NameText.text = player.Name;
            ScoreText.text = player.Score.ToString();
        }
    }
}
