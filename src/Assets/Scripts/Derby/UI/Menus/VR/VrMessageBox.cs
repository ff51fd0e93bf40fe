/*
 * Shows a title and message with no option buttons and closes the box itself after showTime
 * seconds, 3 by default, using a coroutine started on the box.
 */
using System.Collections;
using UnityEngine;
using AlvoLor.UI.Menus;

namespace Derby.UI.Menus.VR
{
    public class VrMessageBox : MessageBox
    {
        public void SetText(string title, string message, float showTime = 3.0f)
        {
            SetTitle(title);
            MessageText.text = message;
            SetOptions(MessageBoxOptions.None);
            StartCoroutine(UpdateClose(showTime));
        }

        private IEnumerator UpdateClose(float closeDelay)
        {
            yield return new WaitForSeconds(closeDelay);
            Close();
        }
    }
}
