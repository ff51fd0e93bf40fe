/*
 * Exposes VR mode and head rotation from the wrapper's viewer; GetHeadRotation is virtual so a
 * subclass can supply another rotation source.
 */
using AlvoLor.Core;
using AlvoLor.VR.Wrappers;
using UnityEngine;

namespace AlvoLor.VR
{
    public class VrManager : Manager<VrManager>
    {
        public static bool IsVrEnabled
        {
            get { return GvrWrapper.Instance.Viewer.VRModeEnabled; }
            set { GvrWrapper.Instance.Viewer.VRModeEnabled = value; }
        }

        public virtual Quaternion GetHeadRotation()
        {
            return GvrWrapper.Instance.Viewer.HeadRotation;
        }
    }
}
