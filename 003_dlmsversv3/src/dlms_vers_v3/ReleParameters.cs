/*
 * Holds two static flags shared across all callers. Its one handler, CheckReleАvailability, has
 * the parameter-callback signature and only resets the checked flag to false.
 */
using Zaltetra;
using Zaltetra.Config;
using dlms_vers;

namespace dlms_vers_v3
{
    class ReleParameters
    {
        private static bool АvailabilityChecked = false;
        private static bool LoadReleAvailable = false;

        public ReleParameters()
        {
        }

        public static unsafe void CheckReleАvailability(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            АvailabilityChecked = false;
        }
    }
}
