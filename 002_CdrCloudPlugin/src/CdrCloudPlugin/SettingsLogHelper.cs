/*
 * Declares SettingsLogHelper, which holds only a static NLog logger for the class.
 */
namespace CdrCloudPlugin
{
    public class SettingsLogHelper
    { 
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger(); 
    }
}
