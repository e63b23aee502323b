using System.Collections.Generic;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 通用配置
    /// </summary>
    public static class CommonConfig
    {
        /// <summary>
        /// 获知来源列表，sourceCode 为 "other" 时由用户填写渠道
        /// </summary>
        public static readonly List<AcquisitionSource> AcquisitionSourceList = new List<AcquisitionSource>
        {
            new AcquisitionSource("搜索引擎", "search"),
            new AcquisitionSource("朋友推荐", "friend"),
            new AcquisitionSource("视频平台", "video"),
            new AcquisitionSource("社交媒体", "social"),
            new AcquisitionSource("其它", "other")
        };
    }

    public class AcquisitionSource
    {
        public AcquisitionSource(string sourceName, string sourceCode)
        {
            this.sourceName = sourceName;
            this.sourceCode = sourceCode;
        }

        public string sourceName { get; }
        public string sourceCode { get; }
    }
}
