/*
 * A score menu that also references its main box RectTransform.
 */
using DerbyBase.UI.Menus;
using UnityEngine;

namespace DerbyBase.Gameplay.GameModes.Deathmatch.Menus
{
    public class DeathmatchResultMenu : ScoreMenu
    {
        public RectTransform MainBox;
    }
}
