/*
 * Extends the VR manager with a head-rotation fallback. When supportsGyro is false, Update adds
 * device acceleration, scaled by AccelerometerSensitivity, into Euler angles, and GetHeadRotation
 * returns those angles; otherwise the base rotation is used. AwakeManager sets supportsGyro to
 * true.
 */
using AlvoLor.Core;
using AlvoLor.VR;
using UnityEngine;

namespace Derby.VR
{
    public class DerbyVrManager : VrManager
    {
        public static DerbyVrManager Instance
        {
            // Fetched once from the base manager singleton and cast, so the registered VrManager
            // has to be this subclass.
            get { return instance ?? (instance = (DerbyVrManager)Manager<VrManager>.Instance); }
        }

        private new static DerbyVrManager instance;

        public float AccelerometerSensitivity = 1.0f;

        private Vector3 accelRot;

        private bool supportsGyro;

        protected override void AwakeManager()
        {
            base.AwakeManager();
            supportsGyro = true;
        }

        protected void Update()
        {
            if(!supportsGyro)
            {
                UpdateAccelerometer();
            }
        }

        private void UpdateAccelerometer()
        {
            Vector3 accel = Input.acceleration * AccelerometerSensitivity;
            // Device y acceleration drives pitch with the opposite sign and x drives yaw; the
            // angles accumulate each frame, and nothing here resets them.
            accelRot.x -= accel.y;
            accelRot.y += accel.x;
        }

        public override Quaternion GetHeadRotation()
        {
            if(!supportsGyro)
            {
                return Quaternion.Euler(accelRot);
            }

            return base.GetHeadRotation();
        }
    }
}
