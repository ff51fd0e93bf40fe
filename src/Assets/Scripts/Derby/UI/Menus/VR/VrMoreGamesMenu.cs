/*
 * Wires two buttons to external links whose addresses are read from the settings store under fixed
 * keys; a missing key logs a warning and opens nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using AlvoLor.Core.Settings;

namespace Derby.UI.Menus.VR
{
    public class VrMoreGamesMenu : MonoBehaviour
    {
        public Button DdmButton;
        public Button DdcrButton;

        protected virtual void Awake()
        {
            DdmButton.onClick.AddListener(OnDdmButtonClicked);
            DdcrButton.onClick.AddListener(OnDdcrButtonClicked);
        }

        private static void OnDdmButtonClicked()
        {
            OpenMoreGames("gmg_link_ddm");
        }

        private static void OnDdcrButtonClicked()
        {
            OpenMoreGames("gmg_link_ddcr");
        }

        private static void OpenMoreGames(string linkKey)
        {
            string moreGamesLink;

            // OpenURL is reached only when TryGetSetting finds the key.
            if(!SettingsManager.Settings.TryGetSetting(linkKey, out moreGamesLink))
            {
                Debug.LogWarningFormat("More games key \"{0}\" not found in settings.", linkKey);
                return;
            }

            Application.OpenURL(moreGamesLink);
        }
    }
}
