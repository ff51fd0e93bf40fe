using DerbyBase.UI.Menus.Multiplayer;
using DerbyBase.Gameplay.GameModes.Tutorial;
using DerbyBase.Tutorial.Steps;
using AlvoLor.Gameplay.GameType;
using AlvoLor.UI.Menus;
using AlvoLor.World;

namespace Derby.Tutorial.Steps
{
    /// <summary>
    /// This step is used to block the 'CreateLobby' button of the HostMenu
    /// and start the tutorial when a level is selected.
    /// </summary>
    public class PracticeMenuStep1 : TutorialStep
    {
        // ------------------ Properties ------------------


        // ------------------ Unity fields ------------------


        // ------------------ Methods ------------------

        public PracticeMenuStep1()
            : base("PM_1", typeof (HostMenu))
        {
        }

        /// <summary>
        /// Forces the host menu into practice mode and lets the pointer callback, not a message
        /// button, continue.
        /// </summary>
        public override void OnEnteredContext()
        {
            var menu = GetMenu<HostMenu>();
            menu.Mode = HostMenu.HostMode.Practice;

            var messageBox = ShowMessage();
            messageBox.SetOptions(MessageBox.MessageBoxOptions.None);
            TutorialManager.PointToButton(menu.StartButton, messageBox.ContentRoot, true, OnLevelSelected);
        }

        private void OnLevelSelected()
        {
            // The message box may already be closed, so it is closed only if it still exists.
            if (MessageBox != null)
            {
                MessageBox.Close();
            }

            // The step advances before the lobby starts. The lobby always uses TutorialGameMode
            // with the level selected in the menu.
            GoToNextStep();
            var menu = GetMenu<HostMenu>();
            var gameMode = GameTypeManager.GetGameMode<TutorialGameMode>();
            SceneInfo level = menu.SelectedLevel;
            menu.StartLobby(gameMode, level);
        }
    }//end of class
} // end of namespace
