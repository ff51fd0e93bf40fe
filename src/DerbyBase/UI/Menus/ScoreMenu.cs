/*
 * A Menu that only holds a settable link to a RoundEndMenu.
 */
using AlvoLor.UI.Menus;
using DerbyBase.UI.Menus.RoundEnd;

namespace DerbyBase.UI.Menus
{
    public class ScoreMenu : Menu
    {
        public RoundEndMenu RoundEndMenu { get; set; }
    }
}
