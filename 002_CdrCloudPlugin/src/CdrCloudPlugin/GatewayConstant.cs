/*
 * Holds the gateway service ID as a static readonly string, fixed once the type initializes, and
 * whether the gateway's state has been checked in this run.
 */
namespace CdrCloudPlugin
{
    public class GateWayConstant
    {
        public static readonly string GATEWAY_SERVICE_ID = "allavel-ccp-nginx";

        /// <summary>
        /// 本次运行是否已检查过网关状态
        /// </summary>
        public static bool IS_GATEWAY_CHECKED = false;
    }
}
