/*
 * Result-menu tutorial step. It shows its message, points to the level progression box, and moves
 * to the next step when OK is clicked.
 */
using Derby.UI.Menus;
using DerbyBase.Tutorial;
using DerbyBase.Tutorial.Steps;
using AlvoLor.UI.Menus;

namespace Derby.Tutorial.Steps
{
    public class RoundEndMenuStep2 : TutorialStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public RoundEndMenuStep2()
            : base("REM_2", typeof (DerbyMatchResultMenu))
        {
        }

        public override void OnEnteredContext()
        {
            var resultMenu = GetMenu<DerbyMatchResultMenu>();
            var message = ShowMessage();
            message.OnOkClicked += GoToNextStep;
            // The pointer's anchor is the message's ContentRoot.
            TutorialManager.PointToObject(resultMenu.LevelProgressionBox, message.ContentRoot);
        }
    }//end of class
} // end of namespace
