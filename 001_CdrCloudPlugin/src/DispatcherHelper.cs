/*
 * Lets WPF work through its queue from inside a running handler. DoEvents pushes a nested frame
 * and queues a Background-priority callback behind higher-priority work such as input and
 * rendering; that callback clears Continue, so PushFrame returns once the work has run. If the
 * dispatcher cannot push frames, the InvalidOperationException is swallowed and DoEvents just
 * returns.
 */
using System;
using System.Security.Permissions;
using System.Windows.Threading;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 处理事件循环的方法
    /// </summary>
    internal class DispatcherHelper
    {
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static void DoEvents()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                new DispatcherOperationCallback(ExitFrames), frame);
            try
            {
                Dispatcher.PushFrame(frame);
            }
            catch (InvalidOperationException)
            {
            }
        }

        private static object ExitFrames(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            return null;
        }
    }
}
