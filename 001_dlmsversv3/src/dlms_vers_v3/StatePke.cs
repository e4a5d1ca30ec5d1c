/*
 * Holds a private helper that formats a second count as hours:minutes:seconds text.
 */
namespace dlms_vers_v3
{
    class StatePke
    {
        static string SecToDT(ulong sec)
        {
            ulong hours = sec / 3600;
            return string.Format("{0}:{1:D2}:{2:D2}", hours, (sec - hours * 3600) / 60, sec - (sec / 60) * 60);
        }
    }
}
