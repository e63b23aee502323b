/*
 * Registers the gateway as the Windows service GATEWAY_SERVICE_ID and starts it, through the
 * service tools the uninstaller also uses to remove it. The gateway program is not part of this
 * installer's resources: it is expected at GATEWAY_EXE_PATH, and while it is absent the step is
 * logged and skipped so that the add-on itself still installs.
 */
namespace CdrCloudPlugin
{
    public class NginxInstallHelper
    {
        public static readonly string GATEWAY_EXE_PATH = CcpPathConstant.CCP_MODULE_COMMON_PATH + "\\nginx\\nginx-service.exe";

        public static bool InstallNginx()
        {
            string serviceId = GateWayConstant.GATEWAY_SERVICE_ID;
            if (!WindowsServiceUtil.IsServiceInstalled(serviceId))
            {
                if (!System.IO.File.Exists(GATEWAY_EXE_PATH))
                {
                    LogUtil.LogMessage("未找到网关程序，跳过安装网关服务：" + GATEWAY_EXE_PATH);
                    return true;
                }
                LogUtil.LogMessage("注册网关服务：" + serviceId);
                WindowsServiceUtil.InstallService(serviceId, GATEWAY_EXE_PATH);
            }
            bool started = WindowsServiceUtil.StartService(serviceId);
            LogUtil.LogMessage(started ? "网关服务已启动" : "网关服务启动失败");
            return started;
        }
    }
}
