/*
 * Base class for a screen shown by a View. Subclasses override the empty lifecycle and stack
 * hooks, and closing goes through the View before OnClosed fires.
 */
using System;
using UnityEngine;

namespace AlvoLor.UI.Menus
{
    public class Menu : MonoBehaviour
    {
        public event Action OnClosed;

        public bool DisableBackButton { get; set; }

        public bool ClearMenuStack { get; set; }

        public View View { get; set; }

        public RectTransform RectTransform
        {
            get { return (RectTransform)transform; }
        }

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void Update()
        {
            // Escape closes only the View's active menu, and only when that View sits in the main
            // window, so menus in other windows ignore the key.
            if (UnityEngine.Input.GetKeyDown(KeyCode.Escape) && !DisableBackButton && View.ActiveMenu == this && View.Window == MenuManager.MainWindow)
            {
                Close();
            }
        }

        public virtual void Close()
        {
            // The View is told first, so OnClosed handlers run after the View has closed this
            // menu.
            View.Close(this);
            if (OnClosed != null)
            {
                OnClosed();
            }
        }

        public virtual void OnStacked()
        {
        }

        public virtual void OnUnstacked()
        {
        }

        public virtual void OnGainedFocus()
        {
        }

        public virtual void OnLostFocus()
        {
        }
    }
}
