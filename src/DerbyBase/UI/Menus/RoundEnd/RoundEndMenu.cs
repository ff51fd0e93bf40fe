/*
 * Round end menu that hides the waiting-for-server text, then calls OnDone once after
 * DisplayDuration seconds; ForceDone can end the wait early.
 */
using System.Collections;
using AlvoLor.UI.Menus;
using UnityEngine;
using UnityEngine.UI;

namespace DerbyBase.UI.Menus.RoundEnd
{
    public class RoundEndMenu : Menu
    {
        public RectTransform ReturnToLobbyCountdownRoot;
        public Text WaitingForServerText;
        public float DisplayDuration = 1;

        /// <summary>
        /// Set by the first ForceDone call and never reset.
        /// </summary>
        private bool isDone;

        protected override void Awake()
        {
            base.Awake();
            WaitingForServerText.gameObject.SetActive(false);
        }

        protected override void Start()
        {
            base.Start();
            StartCoroutine(FinishDisplay());
        }

        private IEnumerator FinishDisplay()
        {
            yield return new WaitForSeconds(DisplayDuration);
            ForceDone();
        }

        public void ForceDone()
        {
            // Keeps OnDone to one call when both the timer and an early ForceDone run.
            if (isDone)
            {
                return;
            }
            isDone = true;
            OnDone();
        }

        protected virtual void OnDone()
        {
        }
    }
}
