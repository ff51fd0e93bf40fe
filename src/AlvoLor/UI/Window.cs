/*
 * A MonoBehaviour that owns one View. On Awake it creates a child object named View to be the menu
 * root, and its menu calls forward to that View. AutoClose lets the View destroy the window when
 * its last menu closes.
 */
using AlvoLor.UI.Menus;
using UnityEngine;

namespace AlvoLor.UI
{
    public class Window : MonoBehaviour
    {
        public View View { get; private set; }

        public bool AutoClose { get; set; }

        public Menu ActiveMenu
        {
            get { return View.ActiveMenu; }
        }

        protected virtual void Awake()
        {
            GameObject root = new GameObject("View");
            root.transform.SetParent(transform, false);
            View = new View(this, root.transform);
        }

        public T ActivateMenu<T>() where T : Menu
        {
            return View.ActivateMenu<T>();
        }

        public T ActivateMenuByPrefab<T>(T prefab) where T : Menu
        {
            return View.ActivateMenuByPrefab(prefab);
        }
    }
}
