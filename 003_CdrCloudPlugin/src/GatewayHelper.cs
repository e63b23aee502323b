namespace CdrCloudPlugin
{
    /// <summary>
    /// 网关服务状态
    /// </summary>
    public class GatewayHelper
    {
        /// <summary>
        /// 检查网关服务是否已安装并运行，结果写入日志；每次运行只需检查一次
        /// </summary>
        public static bool CheckGatewayRunningStatus()
        {
            string serviceId = GateWayConstant.GATEWAY_SERVICE_ID;
            bool running = WindowsServiceUtil.IsServiceInstalled(serviceId) && WindowsServiceUtil.IsServiceRunning(serviceId);
            LogUtil.LogMessage("网关服务 " + serviceId + (running ? " 正在运行" : " 未运行"));
            GateWayConstant.IS_GATEWAY_CHECKED = true;
            return running;
        }
    }
}
