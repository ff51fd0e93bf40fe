/*
 * The first main-menu tutorial step asks the player, greeted by name, whether to take the
 * tutorial. It hides the newsfeed and shows a Yes/No box with the first button restyled and
 * pulsing. Yes moves to the next step. No brings the newsfeed back and stops the tutorial.
 */
using Derby.UI.Menus;
using DerbyBase.Progression;
using DerbyBase.Tutorial;
using DerbyBase.Tutorial.Steps;
using AlvoLor.Core;
using AlvoLor.UI;
using AlvoLor.UI.Menus;
using UnityEngine;
using UnityEngine.UI;

namespace Derby.Tutorial.Steps
{
    public class MainMenuStepF1S1 : TutorialStep
    {
        // ------------------ Properties ------------------

        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public MainMenuStepF1S1() : base("MM_F1S1", typeof (MainMenu))
        {
        }

        public override void OnEnteredContext()
        {
            MainMenu mainMenu = GetMenu<MainMenu>();
            // The newsfeed stays hidden while the tutorial runs. Here only the No path turns it
            // back on.
            mainMenu.NewsfeedScrollRect.gameObject.SetActive(false);

            var message = TutorialManager.GetTutorialMessage(base.Id);
            string name = DerbyPlayerProfile.Instance.PlayerName.ToRichText();
            // The message text is a format string. A text like "Welcome {0}!" receives the
            // player's name in slot 0.
            string finalMessage = string.Format(message.Text, name);
            // Uses the overload that takes the finished text plus the layout values from the
            // tutorial message, because the text has already been formatted.
            var messageBox = ShowMessage(finalMessage, message.Anchor, message.Pivot, message.Position, message.MaxWidth);
            messageBox.SetOptions(MessageBox.MessageBoxOptions.YesNo);
            messageBox.OnNoClicked += OnNoButtonClicked;
            messageBox.OnYesClicked += GoToNextStep;
            // Only the first button gets the Yes sprite and the pulse.
            var yesButtonImage = messageBox.Buttons[0].GetComponent<Image>();
            yesButtonImage.sprite = Manager<TutorialManager>.Instance.YesButtonSprite;

            // Passing float.PositiveInfinity as the duration keeps the pulse running with no end,
            // with a target scale of (1.1, 1.1, 1.1).
            UiEffects.Pulsate(yesButtonImage, 1f, float.PositiveInfinity,  Vector3.one * 1.1f);
        }

        private void OnNoButtonClicked()
        {
            MainMenu mainMenu = GetMenu<MainMenu>();
            mainMenu.NewsfeedScrollRect.gameObject.SetActive(true);
            DerbyBase.Tutorial.TutorialManager.StopTutorial();
        }
    }//end of class
} // end of namespace
