/*
 * Holds the gateway service ID as a static readonly string, fixed once the type initializes.
 */
namespace CdrCloudPlugin
{
    public class GateWayConstant
    {
        public static readonly string GATEWAY_SERVICE_ID;
    }
}
