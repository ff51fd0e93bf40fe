/*
 * Deathmatch result-menu step. It shows its message, points to the menu's main box, and moves to
 * the next step when OK is clicked.
 */
using DerbyBase.Gameplay.GameModes.Deathmatch.Menus;
using DerbyBase.Tutorial;
using DerbyBase.Tutorial.Steps;
using AlvoLor.UI.Menus;

namespace Derby.Tutorial.Steps
{
    public class RoundEndMenuStep4 : TutorialStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public RoundEndMenuStep4()
            : base("REM_4", typeof (DeathmatchResultMenu))
        {
        }

        public override void OnEnteredContext()
        {
            var resultMenu = GetMenu<DeathmatchResultMenu>();
            var message = ShowMessage();
            message.OnOkClicked += GoToNextStep;
            // The pointer starts from the message's ContentRoot.
            TutorialManager.PointToObject(resultMenu.MainBox, message.ContentRoot);
        }
    }//end of class
} // end of namespace
