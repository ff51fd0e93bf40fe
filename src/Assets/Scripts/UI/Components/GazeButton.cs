/*
 * Extends NpButton so that looking at it can click it. Awake makes sure a GazeReceiver is attached
 * and routes its gaze click to OnSubmit. Update copies the receiver's click progress into the
 * overlay's fill amount.
 */
using AlvoLor.UI.Components;
using AlvoLor.VR.Gazing;
using UnityEngine;
using UnityEngine.UI;

namespace Derby.UI.Components
{
    /// <summary>
    /// A button that can be clicked by VR gaze.
    /// </summary>
    public class GazeButton : NpButton
    {
        // ------------------ Properties ------------------
        public GazeReceiver GazeReceiver
        {
            get;
            private set;
        }

        // ------------------ Unity fields ------------------
        public Image Overlay;

        // ------------------ Methods ------------------
        protected override void Awake()
        {
            base.Awake();

            // Outside play mode, for example in the editor, the method returns before adding or
            // hooking a receiver.
            if(!Application.isPlaying)
            {
                return;
            }

            GazeReceiver = GetComponent<GazeReceiver>();
            if (GazeReceiver == null)
            {
                GazeReceiver = gameObject.AddComponent<GazeReceiver>();
            }
            GazeReceiver.OnGazeClick += OnClick;
        }

        protected void Update()
        {
            if (!Application.isPlaying)
            {
                return;
            }

            // A non-interactable button always shows an empty overlay, whatever the gaze progress
            // is.
            float gazeClickProgress = interactable ? GazeReceiver.GazeClickProgress : 0f;
            float currentProgress = Overlay.fillAmount;

            // Small changes are skipped. Going from 0.5 to 0.5004 leaves the fill unchanged.
            if (Mathf.Abs(gazeClickProgress - currentProgress) < 0.001f)
            {
                return;
            }

            Overlay.fillAmount = gazeClickProgress;
        }

        private void OnClick()
        {
            // Passes no event data to OnSubmit.
            OnSubmit(null);
        }
    }//end of class
} // end of namespace
