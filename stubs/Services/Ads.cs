// Stand-in for the studio's ad service and the 3D video-ad cube SDK: no ad network here, so no ad is ever shown; cube events fire only when raised.
using System;
using UnityEngine;

namespace AlvoLor.Ads
{
    public class AdPlacement
    {
    }

    public static class AdManager
    {
        private const string NoNetwork = "no ad network is available";

        public static bool IsShowingInterstitial
        {
            get { return false; }
        }

        public static AdPlacement GetAdPlacement(string placementName)
        {
            return new AdPlacement();
        }

        public static bool ShowAd(string placementName)
        {
            string failReason;
            return ShowAd(placementName, out failReason);
        }

        public static bool ShowAd(string placementName, out string failReason)
        {
            Console.WriteLine("ad asked for: " + placementName);
            failReason = NoNetwork;
            return false;
        }
    }
}

public class CubeSettings : MonoBehaviour
{
}

public class AdvrEventSystem : MonoBehaviour
{
    public event Action OnVideoStart;
    public event Action<long> OnVideoEnded;

    public void RaiseVideoStart()
    {
        OnVideoStart();
    }

    public void RaiseVideoEnded(long watchTime)
    {
        OnVideoEnded(watchTime);
    }
}
