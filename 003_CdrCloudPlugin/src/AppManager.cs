/*
 * The installer's run-wide values, filled once by App at start: this installer's version, the
 * machine and user details written to the install event file, and the CorelDRAW finder whose
 * scan the version list reads.
 */
namespace CdrCloudPlugin
{
    public static class AppManager
    {
        public static string currentVersion;
        public static string machineCode;
        public static string machineName;
        public static string osUser;
        public static string osVersion;
        public static string osName;
        public static string osBit;
        public static bool osUserIsAdmin;
        public static int screenWidth;
        public static int screenHeight;
        public static CorelDRAWFinder cdrFinder;
    }
}
