/*
 * An in-match tutorial step that shows only its message and moves to the next step when OK is
 * clicked.
 */
using DerbyBase.Gameplay.GameModes.Derby;
using DerbyBase.Tutorial;
using AlvoLor.UI.Menus;

namespace Derby.Tutorial.Steps
{
    public class InGameStepF2S1 : InGameStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public InGameStepF2S1() : base("IG_F2S1")
        {
        }

        public override void OnEnteredContext()
        {
            var messageBox = ShowMessage();
            // Nothing else is highlighted, so OK is the only way forward.
            messageBox.OnOkClicked += GoToNextStep;
        }
    }//end of class
} // end of namespace
