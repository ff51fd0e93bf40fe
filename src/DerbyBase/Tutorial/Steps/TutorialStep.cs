/*
 * Base for a tutorial step, keyed by an id, that checks whether its menu is showing and shows a
 * message box through the TutorialManager singleton. IsInContext looks for a Menu of the step's
 * menu type that is also its view's active menu. Subclasses react in OnEnteredContext and call
 * GoToNextStep to hand control back to the manager.
 */
using System;
using AlvoLor.UI.Menus;
using UnityEngine;

namespace DerbyBase.Tutorial.Steps
{
    public abstract class TutorialStep
    {
        private readonly Type menuType;

        protected TutorialStep(string id, Type menuType)
        {
            Id = id;
            this.menuType = menuType;
        }

        public string Id { get; private set; }

        public MessageBox MessageBox { get; private set; }

        protected static TutorialManager TutorialManager
        {
            get { return TutorialManager.Instance; }
        }

        public abstract void OnEnteredContext();

        public virtual bool IsInContext()
        {
            // Needs a non-null menuType; InGameStep passes null and overrides this method.
            return Array.Exists(UnityEngine.Object.FindObjectsOfType<Menu>(), menu => menuType.IsInstanceOfType(menu) && menu.View.ActiveMenu == menu);
        }

        protected T GetMenu<T>() where T : Menu
        {
            // Returns the first Menu found that is a T, or null when there is none.
            return (T)Array.Find(UnityEngine.Object.FindObjectsOfType<Menu>(), menu => menu is T);
        }

        protected MessageBox ShowMessage()
        {
            TutorialMessage message = TutorialManager.GetTutorialMessage(Id);
            return ShowMessage(message.Text, message.Anchor, message.Pivot, message.Position, message.MaxWidth);
        }

        protected MessageBox ShowMessage(string text, Vector2 anchor, Vector2 pivot, Vector2 position, float maxWidth)
        {
            MessageBox = TutorialManager.ShowMessageBox(text);
            return MessageBox;
        }

        protected void GoToNextStep()
        {
            TutorialManager.GoToNextStep(this);
        }
    }
}
