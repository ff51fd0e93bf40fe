/*
 * Menu that saves the entered player name to the profile and closes when OK is pressed.
 */
using AlvoLor.UI.Menus;
using DerbyBase.Progression;
using UnityEngine.UI;

namespace DerbyBase.UI.Menus
{
    public class ChangeNameMenu : Menu
    {
        public InputField NameField;
        public Button OkButton;

        protected override void Awake()
        {
            base.Awake();
            OkButton.onClick.AddListener(OnOkClicked);
        }

        private void OnOkClicked()
        {
            string playerName = NameField.text.Trim();
            // A name that is empty after trimming, such as "   ", is ignored and the menu stays
            // open.
            if (playerName.Length == 0)
            {
                return;
            }

            DerbyPlayerProfile profile = DerbyPlayerProfile.Instance;
            profile.PlayerName = playerName;
            profile.Save();
            Close();
        }
    }
}
