/*
 * Holds static statistics state: an interval value, a lock object and a started flag that begins
 * false.
 */
namespace CdrCloudPlugin
{
    /// <summary>
    /// 诊断日志工具类
    /// </summary>
    public class DiagnosticLogUtil
    {
        private static readonly long reportInterval; //统计报告的时间间隔

        private static readonly object statLock = new object();
        private static bool statIsStarted = false;
    }
}
