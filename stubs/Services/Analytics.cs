// Stand-in for the analytics service: prints each event; nothing leaves the machine.
using System;

namespace AlvoLor.Analytics
{
    public static class AnalyticsManager
    {
        public static void SetDimension(int index, string value)
        {
            Console.WriteLine("analytics: dimension {0} = {1}", index, value);
        }

        public static void TrackEvent(string eventName)
        {
            Console.WriteLine("analytics: " + eventName);
        }
    }
}
