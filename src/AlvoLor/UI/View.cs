/*
 * Keeps a window's menus as a stack under one root transform, and the last menu added is the
 * active one. Opening a menu either clears the whole stack or unfocuses and hides the previous
 * top. Closing the top menu shows and refocuses the one below it. When the last menu goes, a
 * window with AutoClose set is destroyed.
 */
using System.Collections.Generic;
using AlvoLor.UI.Menus;
using UnityEngine;

namespace AlvoLor.UI
{
    public class View
    {
        private readonly List<Menu> menus = new List<Menu>();
        private readonly Transform root;

        public View(Window window, Transform root)
        {
            Window = window;
            this.root = root;
        }

        public Window Window { get; private set; }

        public Menu ActiveMenu
        {
            get { return menus.Count > 0 ? menus[menus.Count - 1] : null; }
        }

        public T ActivateMenu<T>() where T : Menu
        {
            return ActivateMenuByPrefab(MenuManager.GetMenuPrefab<T>());
        }

        public T ActivateMenuByPrefab<T>(T prefab) where T : Menu
        {
            T menu = Object.Instantiate(prefab);
            Menu previous = ActiveMenu;
            // The new menu is parented only after this clear, so the clear's destruction of every
            // child of the root spares it.
            if (menu.ClearMenuStack)
            {
                ClearMenuStack();
            }
            else if (previous != null)
            {
                previous.OnLostFocus();
                previous.gameObject.SetActive(false);
            }
            menu.transform.SetParent(root, false);
            menu.View = this;
            menus.Add(menu);
            menu.OnStacked();
            menu.OnGainedFocus();
            return menu;
        }

        public void ClearMenuStack()
        {
            // The list is copied so that an OnUnstacked handler that closes a menu does not change
            // the list being walked.
            foreach (Menu menu in menus.ToArray())
            {
                menu.OnUnstacked();
            }
            menus.Clear();
            for (int i = root.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(root.GetChild(i).gameObject);
            }
        }

        public void Close(Menu menu)
        {
            // Focus is read before removal, because removal changes ActiveMenu. Closing a menu
            // below the top only unstacks and destroys it, and leaves the top untouched.
            bool wasActive = menu == ActiveMenu;
            // A menu that is not in the stack, such as one already closed, is ignored.
            if (!menus.Remove(menu))
            {
                return;
            }
            if (wasActive)
            {
                menu.OnLostFocus();
            }
            menu.OnUnstacked();
            Object.Destroy(menu.gameObject);
            if (wasActive && ActiveMenu != null)
            {
                ActiveMenu.gameObject.SetActive(true);
                ActiveMenu.OnGainedFocus();
            }
            if (menus.Count == 0 && Window.AutoClose)
            {
                Object.Destroy(Window.gameObject);
            }
        }
    }
}
