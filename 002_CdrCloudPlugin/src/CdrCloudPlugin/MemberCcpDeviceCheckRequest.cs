/*
 * Device check request pairing a user ID with an app key.
 */
namespace CdrCloudPlugin
{
    public class MemberCcpDeviceCheckRequest
    {
        private long userBId;
        private string ccpAppKey;
    }
}
