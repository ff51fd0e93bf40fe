/*
 * A pulsing marker, labelled with a target's name, that tutorial steps place beside UI elements.
 * Intercept takes over a button's click: the button gets a fresh click event that first closes the
 * tutorial message, then runs either the given callback or the button's original listeners.
 * OnDestroy puts the original event back.
 */
using System;
using AlvoLor.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DerbyBase.Tutorial
{
    public class TutorialPointer : MonoBehaviour
    {
        public Image Image;
        public Text Label;
        public RectTransform Line;

        private float selectionFramePadding;
        private Button interceptedButton;
        private Button.ButtonClickedEvent buttonClick;

        public bool ShowLine
        {
            set { Line.gameObject.SetActive(value); }
        }

        protected virtual void Awake()
        {
            UiEffects.Pulsate(Image, 1, float.PositiveInfinity, Vector3.one * 1.2f);
        }

        public void PointTo(RectTransform target)
        {
            Label.text = "-> " + target.name;
        }

        public void SetSelectionFramePadding(float padding)
        {
            selectionFramePadding = padding;
        }

        public void StopPulsate()
        {
            UiManager.StopUiCoroutines(Image.gameObject);
        }

        public void Intercept(Button button, Action onClicked)
        {
            interceptedButton = button;
            // The reference to the original event is kept, so listeners added to it in the
            // meantime still run once it is restored.
            buttonClick = button.onClick;
            button.onClick = new Button.ButtonClickedEvent();
            button.onClick.AddListener(() =>
            {
                TutorialManager.Instance.CloseMessage();
                if (onClicked != null)
                {
                    onClicked();
                }
                else
                {
                    buttonClick.Invoke();
                }
            });
        }

        protected virtual void OnDestroy()
        {
            if (interceptedButton != null)
            {
                interceptedButton.onClick = buttonClick;
            }
        }
    }
}
