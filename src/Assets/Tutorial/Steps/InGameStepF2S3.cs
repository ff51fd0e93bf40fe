/*
 * Shows no message. It adds a tutorial bot to the running TutorialGameMode and leaves the step at
 * once.
 */
using DerbyBase.Gameplay.GameModes.Tutorial;
using DerbyBase.Menus;
using DerbyBase.Tutorial;
using AlvoLor.UI.Menus;

namespace Derby.Tutorial.Steps
{
    public class InGameStepF2S3 : InGameStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public InGameStepF2S3() : base("IG_F2S3")
        {
        }

        public override void OnEnteredContext()
        {
            TutorialGameMode gameMode = TutorialGameMode.Instance;
            gameMode.AddTutorialBot();

            // Advances inside OnEnteredContext, so this step never waits for player input.
            GoToNextStep();
        }
    }//end of class
} // end of namespace
