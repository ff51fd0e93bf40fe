/*
 * Turns a steady gaze into a click. Progress fills while the viewer's gaze target is this object
 * and resets when the gaze leaves or a click fires.
 */
using System;
using AlvoLor.VR.Wrappers;
using UnityEngine;

namespace AlvoLor.VR.Gazing
{
    public class GazeReceiver : MonoBehaviour
    {
        public float GazeClickTime = 1.5f;

        public event Action OnGazeClick;

        public float GazeClickProgress { get; private set; }

        protected virtual void Update()
        {
            if (GvrWrapper.Instance.Viewer.GazeTarget != gameObject)
            {
                GazeClickProgress = 0;
                return;
            }

            // With GazeClickTime at 1.5, half a second adds about 0.33, and continued gaze clicks
            // again every 1.5 s.
            GazeClickProgress = Mathf.Clamp(GazeClickProgress + Time.deltaTime / GazeClickTime, 0, 1);
            if (GazeClickProgress >= 1)
            {
                GazeClickProgress = 0;
                if (OnGazeClick != null)
                {
                    OnGazeClick();
                }
            }
        }
    }
}
