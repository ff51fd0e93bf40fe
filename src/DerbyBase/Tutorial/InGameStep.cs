/*
 * Base for tutorial steps that need no menu: such a step is in context whenever a TutorialGameMode
 * instance exists.
 */
using DerbyBase.Gameplay.GameModes.Tutorial;
using DerbyBase.Tutorial.Steps;

namespace DerbyBase.Tutorial
{
    public abstract class InGameStep : TutorialStep
    {
        protected InGameStep(string id)
            : base(id, null)
        {
        }

        public override bool IsInContext()
        {
            return TutorialGameMode.Instance != null;
        }
    }
}
