/*
 * Main-menu tutorial step. It shows its message, points to the online match button, and moves to
 * the next step when OK is clicked.
 */
using DerbyBase.Tutorial;
using DerbyBase.Tutorial.Steps;
using AlvoLor.UI.Menus;

namespace Derby.Tutorial.Steps
{
    public class MainMenuStepF1S2 : TutorialStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public MainMenuStepF1S2() : base("MM_F1S2", typeof (UI.Menus.MainMenu))
        {
        }

        public override void OnEnteredContext()
        {
            var mainMenu = GetMenu<UI.Menus.MainMenu>();
            var message = ShowMessage();
            message.OnOkClicked += GoToNextStep;
            // The main-menu steps anchor the pointer to BoxRoot, where the in-match steps use
            // ContentRoot.
            TutorialManager.PointToButton(mainMenu.OnlineMatchButton, message.BoxRoot);
        }
    }//end of class
} // end of namespace
