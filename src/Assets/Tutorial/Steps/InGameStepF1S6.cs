/*
 * An in-match tutorial step. It shows its message, points to the HUD's contact timer bar from the
 * message content, and moves to the next step when OK is clicked.
 */
using DerbyBase.Gameplay.GameModes.Derby;
using DerbyBase.Gameplay.GameModes.Derby.Hud;
using DerbyBase.Tutorial;
using AlvoLor.UI.Menus;

namespace Derby.Tutorial.Steps
{
    public class InGameStepF1S6 : InGameStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public InGameStepF1S6() : base("IG_F1S6")
        {
        }

        public override void OnEnteredContext()
        {
            var messageBox = ShowMessage();
            messageBox.OnOkClicked += GoToNextStep;
            DerbyHudPart hud = DerbyGameState.Instance.DerbyHudPart;
            // The bar is a component, so its RectTransform is fetched from it. The message box's
            // ContentRoot is the pointer's anchor.
            TutorialPointer pointer = TutorialManager.PointToObject(hud.ContactTimerBar.GetComponent<UnityEngine.RectTransform>(), messageBox.ContentRoot);
            pointer.SetSelectionFramePadding(15f);
        }
    }//end of class
} // end of namespace
