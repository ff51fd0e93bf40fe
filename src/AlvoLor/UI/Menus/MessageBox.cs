/*
 * A menu dialog with a title, a message and up to two buttons whose labels and visibility follow
 * the chosen MessageBoxOptions. A button click closes the box and then raises the event that
 * matches the current options. Awake wires both buttons and starts in Ok mode, so Buttons needs at
 * least two entries.
 */
using System;
using AlvoLor.UI.Components;
using UnityEngine;
using UnityEngine.UI;

namespace AlvoLor.UI.Menus
{
    public class MessageBox : Menu
    {
        public enum MessageBoxOptions
        {
            None,
            Ok,
            YesNo
        }

        public Text TitleText;
        public Text MessageText;
        public NpButton[] Buttons;
        public RectTransform ContentRoot;
        public RectTransform BoxRoot;

        /// <summary>
        /// Read at click time to decide whether the first button means Yes or OK.
        /// </summary>
        private MessageBoxOptions options;

        public event Action OnOkClicked;
        public event Action OnYesClicked;
        public event Action OnNoClicked;

        public Vector2 MaxSize { get; set; } = new Vector2(800, 600);

        protected override void Awake()
        {
            base.Awake();
            Buttons[0].onClick.AddListener(OnFirstButtonClicked);
            Buttons[1].onClick.AddListener(OnSecondButtonClicked);
            SetOptions(MessageBoxOptions.Ok);
        }

        public void SetTitle(string title)
        {
            TitleText.text = title;
        }

        public void SetOptions(MessageBoxOptions options)
        {
            this.options = options;
            // None hides both buttons, Ok shows only the first as OK, and YesNo shows both as Yes
            // and No.
            Buttons[0].gameObject.SetActive(options != MessageBoxOptions.None);
            Buttons[1].gameObject.SetActive(options == MessageBoxOptions.YesNo);
            Buttons[0].Text.text = options == MessageBoxOptions.YesNo ? "Yes" : "OK";
            Buttons[1].Text.text = "No";
        }

        private void OnFirstButtonClicked()
        {
            // Because closing comes first, a handler that opens another menu does so after this
            // one has closed.
            Close();
            Action clicked = options == MessageBoxOptions.YesNo ? OnYesClicked : OnOkClicked;
            if (clicked != null)
            {
                clicked();
            }
        }

        private void OnSecondButtonClicked()
        {
            Close();
            if (OnNoClicked != null)
            {
                OnNoClicked();
            }
        }
    }
}
