/*
 * An in-match tutorial step. It shows its message, points to the HUD minimap, and moves to the
 * next step when OK is clicked.
 */
using DerbyBase.Gameplay.GameModes.Derby;
using DerbyBase.Gameplay.GameModes.Derby.Hud;
using DerbyBase.Tutorial;
using AlvoLor.UI.Menus;

namespace Derby.Tutorial.Steps
{
    public class InGameStepF1S9 : InGameStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public InGameStepF1S9() : base("IG_F1S9")
        {
        }

        public override void OnEnteredContext()
        {
            var messageBox = ShowMessage();
            messageBox.OnOkClicked += GoToNextStep;
            DerbyHudPart hud = DerbyGameState.Instance.DerbyHudPart;
            TutorialPointer pointer = TutorialManager.PointToObject(hud.Minimap.RectTransform, messageBox.ContentRoot);
            pointer.SetSelectionFramePadding(15f);
            // Unlike the other HUD steps, this one turns ShowLine off after the pointer is
            // created.
            pointer.ShowLine = false;
        }
    }//end of class
} // end of namespace
