using UnityEngine;

namespace AlvoLor.Core
{
    public static class AlvoLorCore
    {
        public static bool IsShuttingDown { get; private set; }

        static AlvoLorCore()
        {
            Application.quitting += () => IsShuttingDown = true;
        }
    }
}
