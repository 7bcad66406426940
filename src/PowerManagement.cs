/*
 * Wraps the Windows SetThreadExecutionState call to keep the system awake and later hand sleep
 * control back.
 */
using System.Runtime.InteropServices;

namespace Balloon_Finder
{
    class PowerManagement
    {
        public const uint ES_CONTINUOUS = 0x80000000;
        public const uint ES_SYSTEM_REQUIRED = 0x00000001;

        [DllImport("kernel32.dll")]
        public static extern uint SetThreadExecutionState(uint esFlags);

        public static void PreventSleep()
        {
            SetThreadExecutionState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED);
        }

        public static void AllowSleep()
        {
            // Passing ES_CONTINUOUS alone clears the earlier system-required request.
            SetThreadExecutionState(ES_CONTINUOUS);
        }

    }
}
