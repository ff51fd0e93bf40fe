/*
 * Main-menu tutorial step. It shows its message, points to the practice button, and moves to the
 * next step when OK is clicked.
 */
using DerbyBase.Tutorial;
using DerbyBase.Tutorial.Steps;
using AlvoLor.UI.Menus;

namespace Derby.Tutorial.Steps
{
    public class MainMenuStepF1S4 : TutorialStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public MainMenuStepF1S4()
            : base("MM_F1S4", typeof (UI.Menus.MainMenu))
        {
        }

        public override void OnEnteredContext()
        {
            var mainMenu = GetMenu<UI.Menus.MainMenu>();
            var message = ShowMessage();
            message.OnOkClicked += GoToNextStep;
            // This pointer has no callback, so only the message's OK button moves the tutorial on.
            TutorialManager.PointToButton(mainMenu.PracticeButton, message.BoxRoot);
        }
    }//end of class
} // end of namespace
