/*
 * Computes today's local midnight, and the current time, as milliseconds since the Unix epoch.
 */
using System;
using System.Windows.Forms;

namespace CdrCloudPlugin
{
    public class DateTimeUtil
    {
        private static readonly DateTime Jan1St1970 = new DateTime(1970, 1, 1);

        /// <summary>
        /// 今天0点
        /// </summary>
        /// <returns></returns>
        public static long GetChinaDateTimeStamp()
        {
            // DateTime.Today has no time part, so the result is always a whole number of days
            // times 86,400,000.
            var result = (DateTime.Today - Jan1St1970).TotalMilliseconds;
            return (long)result;
        }

        /// <summary>
        /// 当前时间戳（毫秒）
        /// </summary>
        public static long CurrentTimeMillis()
        {
            return (long)(DateTime.UtcNow - Jan1St1970).TotalMilliseconds;
        }
    }
}
