/*
 * Combines the head rotation, minus a calibrated yaw, with an optional body rotation.
 */
using AlvoLor.Core;
using UnityEngine;

namespace AlvoLor.VR
{
    public class LookHandler
    {
        private readonly Transform body;
        private float yawOffset;

        public LookHandler(Transform body)
        {
            this.body = body;
        }

        public Quaternion Rotation
        {
            get
            {
                Quaternion head = Quaternion.Euler(0, -yawOffset, 0) * Manager<VrManager>.Instance.GetHeadRotation();
                // With no body, the corrected head rotation is returned on its own.
                return body != null ? body.rotation * head : head;
            }
        }

        public void CalibrateGyroY()
        {
            // For example, calibrating while the head yaw is 30 degrees makes a later pure 30
            // degree yaw yield no yaw.
            yawOffset = Manager<VrManager>.Instance.GetHeadRotation().eulerAngles.y;
        }
    }
}
