/*
 * Main-menu tutorial step. It shows its message, points to the garage button, and moves to the
 * next step when OK is clicked.
 */
using DerbyBase.Tutorial;
using DerbyBase.Tutorial.Steps;

namespace Derby.Tutorial.Steps
{
    public class MainMenuStepF1S5 : TutorialStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public MainMenuStepF1S5() : base("MM_F1S5", typeof (UI.Menus.MainMenu))
        {
        }

        public override void OnEnteredContext()
        {
            var mainMenu = GetMenu<UI.Menus.MainMenu>();
            var message = ShowMessage();
            message.OnOkClicked += GoToNextStep;
            // The pointer starts at the message box root.
            TutorialManager.PointToButton(mainMenu.GarageButton, message.BoxRoot);
        }
    }//end of class
} // end of namespace
