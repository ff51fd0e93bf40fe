/*
 * Main-menu tutorial step. It shows its message, points to the host and join friend match buttons
 * together, and moves to the next step when OK is clicked.
 */
using DerbyBase.Tutorial;
using DerbyBase.Tutorial.Steps;
using AlvoLor.UI.Menus;
using UnityEngine.UI;

namespace Derby.Tutorial.Steps
{
    public class MainMenuStepF1S3 : TutorialStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public MainMenuStepF1S3() : base("MM_F1S3", typeof (UI.Menus.MainMenu))
        {
        }

        public override void OnEnteredContext()
        {
            var mainMenu = GetMenu<UI.Menus.MainMenu>();
            var message = ShowMessage();
            message.OnOkClicked += GoToNextStep;
            var buttons = new Button[]
            {
                mainMenu.HostFriendMatchButton,
                mainMenu.JoinFriendMatchButton
            };
            // One call covers both buttons. Their order follows the array: host first, then join.
            TutorialManager.PointToButtons(buttons, message.BoxRoot);
        }
    }//end of class
} // end of namespace
