/*
 * Shows the step's message and moves to the next step when OK is clicked.
 */
using DerbyBase.Gameplay.GameModes.Tutorial;
using DerbyBase.Menus;
using DerbyBase.Tutorial;
using AlvoLor.UI.Menus;

namespace Derby.Tutorial.Steps
{
    public class InGameStepF2S2 : InGameStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public InGameStepF2S2() : base("IG_F2S2")
        {
        }

        public override void OnEnteredContext()
        {
            var messageBox = ShowMessage();
            messageBox.OnOkClicked += GoToNextStep;
            // Overwrites the label of the first button in the message box with "Play".
            messageBox.Buttons[0].Text.text = "Play";
        }
    }//end of class
} // end of namespace
