/*
 * An in-match tutorial step. It points from one message to two HUD texts, time left and ranking
 * position, and moves to the next step when OK is clicked.
 */
using DerbyBase.Gameplay.GameModes.Derby;
using DerbyBase.Gameplay.GameModes.Derby.Hud;
using DerbyBase.Tutorial;
using AlvoLor.UI.Menus;

namespace Derby.Tutorial.Steps
{
    public class InGameStepF1S7 : InGameStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public InGameStepF1S7() : base("IG_F1S7")
        {
        }

        public override void OnEnteredContext()
        {
            var messageBox = ShowMessage();
            messageBox.OnOkClicked += GoToNextStep;
            DerbyHudPart hud = DerbyGameState.Instance.DerbyHudPart;
            // The targets are passed in this order: time left first, then ranking position.
            TutorialPointer[] pointers = TutorialManager.PointToObjects(new UnityEngine.RectTransform[]
            {
                hud.TimeLeftText.GetComponent<UnityEngine.RectTransform>(),
                hud.RankingPositionText.GetComponent<UnityEngine.RectTransform>()
            }, messageBox.ContentRoot);
            // Applies the same 15-unit frame padding as the single-target steps to every returned
            // pointer. Length is cached in iMax.
            for (int i = 0, iMax = pointers.Length; i < iMax; i++)
            {
                pointers[i].SetSelectionFramePadding(15f);
            }
        }
    }//end of class
} // end of namespace
