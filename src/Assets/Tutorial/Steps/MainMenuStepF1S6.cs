/*
 * Main-menu tutorial step. It shows its message, points to the player profile button, and moves to
 * the next step when OK is clicked.
 */
using DerbyBase.Tutorial;
using DerbyBase.Tutorial.Steps;
using AlvoLor.UI.Menus;

namespace Derby.Tutorial.Steps
{
    public class MainMenuStepF1S6 : TutorialStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public MainMenuStepF1S6() : base("MM_F1S6", typeof (UI.Menus.MainMenu))
        {
        }

        public override void OnEnteredContext()
        {
            var mainMenu = GetMenu<UI.Menus.MainMenu>();
            MessageBox messageBox = ShowMessage();
            messageBox.OnOkClicked += GoToNextStep;
            // Only the OK click moves the tutorial on. The pointer has no callback.
            TutorialManager.PointToButton(mainMenu.PlayerProfileButton, messageBox.BoxRoot);
        }
    }//end of class
} // end of namespace
