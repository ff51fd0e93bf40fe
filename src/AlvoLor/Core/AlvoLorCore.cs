/*
 * Sets IsShuttingDown once the process begins exiting, via ProcessExit hooked in the static
 * constructor.
 */
using System;

namespace AlvoLor.Core
{
    public static class AlvoLorCore
    {
        public static bool IsShuttingDown { get; private set; }

        static AlvoLorCore()
        {
            AppDomain.CurrentDomain.ProcessExit += (sender, args) => IsShuttingDown = true;
        }
    }
}
