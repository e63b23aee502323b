/*
 * Plain settable record for one splash promotion: an id, an image URL, two integer timing fields
 * and a target plugin code.
 */
namespace CdrCloudPlugin
{
    /// <summary>
    /// 启动广告
    /// </summary>
    public sealed class CdrSplashTarget
    {
        public string splashId { get; set; }

        public string imageUrl { get; set; }

        public int effectSecond { get; set; }

        public int showTime { get; set; }

        public string jumpPluginCode { get; set; }
    }
}
