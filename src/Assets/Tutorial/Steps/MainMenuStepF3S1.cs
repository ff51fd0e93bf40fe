/*
 * The last main-menu step. It shows an OK-only message whose closing stops the tutorial. It points
 * to the online match button but strips the pointer down.
 */
using Derby.UI.Menus;
using DerbyBase.Online.Friends;
using DerbyBase.Tutorial;
using DerbyBase.Tutorial.Steps;
using AlvoLor.UI.Menus;

namespace Derby.Tutorial.Steps
{
    public class MainMenuStepF3S1 : TutorialStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public MainMenuStepF3S1() : base("MM_F3S1", typeof (MainMenu))
        {
        }

        public override void OnEnteredContext()
        {
            var mainMenu = GetMenu<MainMenu>();
            var messageBox = ShowMessage();
            messageBox.SetOptions(MessageBox.MessageBoxOptions.Ok);
            // Closing the box ends the whole tutorial rather than moving to a next step.
            messageBox.OnClosed += TutorialManager.StopTutorial;
            TutorialPointer pointer = TutorialManager.PointToButton(mainMenu.OnlineMatchButton, messageBox.ContentRoot, true);
            // Removes the line, hides the pointer image and stops the pulse, leaving only the rest
            // of the pointer on the button.
            pointer.ShowLine = false;
            pointer.Image.gameObject.SetActive(false);
            pointer.StopPulsate();
        }
    }//end of class
} // end of namespace
