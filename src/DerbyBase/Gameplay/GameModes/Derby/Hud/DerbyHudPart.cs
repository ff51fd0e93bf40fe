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
    }
}
