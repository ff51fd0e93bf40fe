using DerbyBase.Gameplay.GameModes.Derby.Hud;

namespace Derby.UI.HudParts
{
    /// <summary>
    /// Adds nothing to DerbyHudPart; the constructor only calls the base.
    /// </summary>
    public class MainHudPart : DerbyHudPart
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public MainHudPart()
            : base()
        {
        }
    }//end of class
} // end of namespace
