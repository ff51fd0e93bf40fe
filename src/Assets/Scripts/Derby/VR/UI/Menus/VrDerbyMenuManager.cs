/*
 * Adds VR helpers to the derby menu manager. One activates a menu from its registered prefab in a
 * given window, another shows a timed message box in a window in front of the camera, and a
 * console command opens such a box. The player profile bar is overridden to do nothing.
 */
using DerbyBase.UI;
using UnityEngine;
using DerbyBase.UI.Menus;
using AlvoLor.Core;
using AlvoLor.Core.Commands;
using AlvoLor.UI;
using AlvoLor.UI.Menus;
using Derby.UI.Menus.VR;

namespace Derby.VR.UI.Menus
{
    public class VrDerbyMenuManager : DerbyMenuManager
    {
        public static VrDerbyMenuManager Instance
        {
            get { return instance ?? (instance = (VrDerbyMenuManager)DerbyMenuManager.Instance); }
        }
        
        private new static VrDerbyMenuManager instance;

        public static T ActivateMenu<T>(Window window) where T : Menu
        {
            T prefab = GetMenuPrefab<T>();

            // With no prefab registered for T, null is returned and no menu is activated.
            if(prefab == null)
                return null;

            return window.View.ActivateMenuByPrefab<T>(prefab);
        }

        public override void ShowPlayerProfileBar()
        {
         
        }

        public static AlvoLor.Core.Commands.ConCommand CommandShowVrMessage = new ConCommand("showvrmessage", CmdShowVrMessage, "Show a message in VR.", ConFlags.None);
        
        public static VrMessageBox ActivateVrMessageBox(string title, string message, float showTime = 3.0f)
        {
            Window w = VrDerbyUiManager.CreateFaceWindow();
            w.AutoClose = true;
            VrMessageBox box = w.ActivateMenu<VrMessageBox>();
            box.SetText(title, message, showTime);
            return box;
        }

        private static void CmdShowVrMessage(string[] parameterValues)
        {
            // The command needs at least a title and a message; with fewer it does nothing, and
            // extra parameters are ignored.
            if(parameterValues.Length <= 1)
                return;

            string title = parameterValues[0];
            string message = parameterValues[1];

            ActivateVrMessageBox(title, message);
        }
    }
}
