/*
 * Waits without freezing the window. Delay(500) keeps calling DoEvents until 500 ms of tick count
 * have passed, so clicks and repaints run during the wait while the loop keeps the CPU busy.
 */
using System;
using System.Windows.Threading;

namespace CdrCloudPlugin
{
    /// <summary>
    /// WPF调度器工具
    /// </summary>
    public class DispatcherUtil
    {
        /// <summary>
        /// 线程延时
        /// </summary>
        /// <param name="milliSecond"></param>
        public static void Delay(int milliSecond)
        {
            int start = Environment.TickCount;
            while (Math.Abs(Environment.TickCount - start) < milliSecond)  //毫秒
            {
                DispatcherHelper.DoEvents();
            }
        }
    }
}
