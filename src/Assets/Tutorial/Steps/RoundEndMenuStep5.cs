/*
 * Deathmatch result-menu step that shows only its message and moves to the next step when OK is
 * clicked.
 */
using DerbyBase.Gameplay.GameModes.Deathmatch.Menus;
using DerbyBase.Tutorial;
using DerbyBase.Tutorial.Steps;
using AlvoLor.UI.Menus;

namespace Derby.Tutorial.Steps
{
    public class RoundEndMenuStep5 : TutorialStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public RoundEndMenuStep5()
            : base("REM_5", typeof (DeathmatchResultMenu))
        {
        }

        public override void OnEnteredContext()
        {
            var message = ShowMessage();
            // Nothing is highlighted. OK is the only way forward.
            message.OnOkClicked += GoToNextStep;
        }
    }//end of class
} // end of namespace
