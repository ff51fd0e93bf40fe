/*
 * The closing round-end step. From a message with no buttons, it points to the quit button of the
 * derby result menu found inside the deathmatch result menu. Moving on depends only on the pointer
 * callback.
 */
using Derby.UI.Menus;
using DerbyBase.Gameplay.GameModes.Deathmatch.Menus;
using DerbyBase.Tutorial;
using DerbyBase.Tutorial.Steps;
using AlvoLor.UI.Components;
using AlvoLor.UI.Menus;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Derby.Tutorial.Steps
{
    /// <summary>
    /// Point to the quit button of the result menu
    /// </summary>
    public class RoundEndMenuStep6 : TutorialStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public RoundEndMenuStep6()
            : base("REM_6", typeof (DeathmatchResultMenu))
        {
        }

        public override void OnEnteredContext()
        {
            var deathmatchResultMenu = GetMenu<DeathmatchResultMenu>();
            // The explicit cast requires RoundEndMenu to be a DerbyMatchResultMenu. Any other type
            // throws InvalidCastException here.
            var resultMenu = (DerbyMatchResultMenu)deathmatchResultMenu.RoundEndMenu;
            NpButton quitButton = resultMenu.QuitButton;
            MessageBox message = ShowMessage();
            message.SetOptions(MessageBox.MessageBoxOptions.None);
            // The callback advances the tutorial before submitting quit. This is the reverse of
            // the practice-button step, which submits first.
            TutorialManager.PointToButton(quitButton, message.ContentRoot, true, () =>
            {
                GoToNextStep();
                quitButton.OnSubmit(null);
            });
        }
    }//end of class
} // end of namespace
