/*
 * Central access point for menus. It keeps the menu prefab list and a main window that is created
 * lazily, and its static helpers forward activation to whichever window MainWindow currently
 * holds. Because MainWindow can be set, other code can redirect every later ActivateMenu call to a
 * different window.
 */
using System.Collections.Generic;
using AlvoLor.Core;
using UnityEngine;

namespace AlvoLor.UI.Menus
{
    public class MenuManager : Manager<MenuManager>
    {
        public List<Menu> MenuPrefabs = new List<Menu>();
        public Window MainWindowPrefab;

        private static Window mainWindow;

        public static Window MainWindow
        {
            get
            {
                if (mainWindow == null)
                {
                    mainWindow = Instantiate(Instance.MainWindowPrefab);
                }
                return mainWindow;
            }
            set { mainWindow = value; }
        }

        public static T GetMenuPrefab<T>() where T : Menu
        {
            // An exact type match wins over a subclass match; if neither exists, the result is
            // null.
            Menu prefab = Instance.MenuPrefabs.Find(m => m.GetType() == typeof(T)) ?? Instance.MenuPrefabs.Find(m => m is T);
            return (T)prefab;
        }

        public static T ActivateMenu<T>() where T : Menu
        {
            return MainWindow.ActivateMenu<T>();
        }

        public static T ActivateMenuByPrefab<T>(T prefab) where T : Menu
        {
            return MainWindow.ActivateMenuByPrefab(prefab);
        }

        public static MessageBox ActivateMessageBox(string title, string message, MessageBox.MessageBoxOptions options)
        {
            // The title, text and buttons are filled in after activation.
            MessageBox messageBox = ActivateMenu<MessageBox>();
            messageBox.SetTitle(title);
            messageBox.MessageText.text = message;
            messageBox.SetOptions(options);
            return messageBox;
        }
    }
}
