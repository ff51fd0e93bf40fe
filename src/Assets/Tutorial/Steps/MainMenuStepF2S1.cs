/*
 * Main-menu step whose message has no buttons. Moving on depends only on the pointer callback on
 * the practice button.
 */
using Derby.UI.Menus;
using DerbyBase.Tutorial;
using DerbyBase.Tutorial.Steps;
using AlvoLor.UI.Menus;
using UnityEngine.EventSystems;

namespace Derby.Tutorial.Steps
{
    public class MainMenuStepF2S1 : TutorialStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public MainMenuStepF2S1() : base("MM_F2S1", typeof (MainMenu))
        {
        }

        public override void OnEnteredContext()
        {
            MainMenu mainMenu = GetMenu<MainMenu>();
            var messageBox = ShowMessage();
            messageBox.SetOptions(MessageBox.MessageBoxOptions.None);
            // The callback first submits the practice button itself and only then calls
            // GoToNextStep.
            TutorialManager.PointToButton(mainMenu.PracticeButton, messageBox.BoxRoot, true, () =>
            {
                mainMenu.PracticeButton.OnSubmit(null);
                GoToNextStep();
            });
        }
    }//end of class
} // end of namespace
