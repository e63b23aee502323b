/*
 * Declares FrmAddPluginSaveHelper, which holds only a static NLog logger for the class.
 */
namespace CdrCloudPlugin
{
    public class FrmAddPluginSaveHelper
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
