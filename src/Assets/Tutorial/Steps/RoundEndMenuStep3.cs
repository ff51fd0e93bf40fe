/*
 * Result-menu step. It points to the challenges box. When OK is clicked, it advances the tutorial
 * and then pushes the result menu on to its score view.
 */
using Derby.UI.Menus;
using DerbyBase.Tutorial;
using DerbyBase.Tutorial.Steps;
using AlvoLor.UI.Menus;

namespace Derby.Tutorial.Steps
{
    public class RoundEndMenuStep3 : TutorialStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public RoundEndMenuStep3()
            : base("REM_3", typeof (DerbyMatchResultMenu))
        {
        }

        public override void OnEnteredContext()
        {
            var resultMenu = GetMenu<DerbyMatchResultMenu>();
            var message = ShowMessage();
            message.OnOkClicked += OnOkButtonClicked;
            TutorialManager.PointToObject(resultMenu.ChallengesBox, message.ContentRoot);
        }

        /// <summary>
        /// Order: GoToNextStep runs first, then ForceDone, then ShowScoreMenu on a freshly fetched
        /// menu.
        /// </summary>
        private void OnOkButtonClicked()
        {
            GoToNextStep();
            var resultMenu = GetMenu<DerbyMatchResultMenu>();
            resultMenu.ForceDone();
            resultMenu.ShowScoreMenu();
        }
    }//end of class
} // end of namespace
