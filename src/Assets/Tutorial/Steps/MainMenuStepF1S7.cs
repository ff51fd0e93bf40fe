/*
 * Main-menu step that points to the garage button from a message with no buttons. The tutorial
 * moves on when the box is closed.
 */
using Derby.UI.Menus;
using DerbyBase.Tutorial;
using DerbyBase.Tutorial.Steps;
using AlvoLor.UI.Menus;

namespace Derby.Tutorial.Steps
{
    public class MainMenuStepF1S7 : TutorialStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public MainMenuStepF1S7() : base("MM_F1S7", typeof (MainMenu))
        {
        }

        public override void OnEnteredContext()
        {
            var mainMenu = GetMenu<UI.Menus.MainMenu>();
            var messageBox = ShowMessage();
            messageBox.SetOptions(MessageBox.MessageBoxOptions.None);
            // The options are None, so the step listens for OnClosed instead of OnOkClicked.
            messageBox.OnClosed += GoToNextStep;
            TutorialManager.PointToButton(mainMenu.GarageButton, messageBox.BoxRoot, true);
        }
    }//end of class
} // end of namespace
