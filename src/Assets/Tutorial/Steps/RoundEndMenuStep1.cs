/*
 * Round-end tutorial step. It shows its message only when the local player ranked first.
 */
using DerbyBase.Gameplay.GameModes.Derby;
using DerbyBase.Tutorial.Steps;
using DerbyBase.UI.Menus.RoundEnd;
using AlvoLor.UI.Menus;

namespace Derby.Tutorial.Steps
{
    public class RoundEndMenuStep1 : TutorialStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public RoundEndMenuStep1()
            : base("REM_1", typeof (RoundEndMenu))
        {
        }

        public override void OnEnteredContext()
        {
            DerbyGameState gameState = DerbyGameState.Instance;
            int ranking = gameState.GetRankingPosition(gameState.LocalPlayerState);
            // Any ranking above 1 skips the step. For example, a ranking of 2 moves on without a
            // message. The return keeps the message from being shown.
            if (ranking > 1)
            {
                GoToNextStep();
                return;
            }

            var message = ShowMessage();
            // A first-place player moves on by clicking OK.
            message.OnOkClicked += GoToNextStep;
        }
    }//end of class
} // end of namespace
