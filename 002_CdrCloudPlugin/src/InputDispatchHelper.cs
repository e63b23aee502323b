/*
 * Holds only a static NLog logger named after the class.
 */
using System.Windows.Threading;
using Corel.Interop.VGCore;
using NLog;

class InputDispatchHelper
{
    private static Logger logger = LogManager.GetCurrentClassLogger();
}
