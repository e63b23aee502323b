/*
 * Gives each class its own NLog logger, named after the class that calls GetCurrentClassLogger.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using NLog;

namespace CdrCloudPlugin
{
    public static class AutomaticCategoryNlog
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Logger GetCurrentClassLogger()
        {
            return LogManager.GetLogger(new StackFrame(1, false).GetMethod().DeclaringType.FullName);
        }
    }
}
