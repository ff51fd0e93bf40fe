// Stand-in for the VR device (Google VR viewer): head orientation and the gazed object come from the host's look and gaze commands.
using UnityEngine;

namespace AlvoLor.VR.Wrappers
{
    public class GvrViewer
    {
        public bool BackButtonPressed { get; set; }
        public bool VRModeEnabled { get; set; }
        public Quaternion HeadRotation { get; set; } = Quaternion.identity;
        public GameObject GazeTarget { get; set; }
    }

    public class GvrWrapper
    {
        private static readonly GvrWrapper instance = new GvrWrapper();

        public static GvrWrapper Instance
        {
            get { return instance; }
        }

        public GvrViewer Viewer { get; } = new GvrViewer();
    }
}
