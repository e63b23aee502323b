using CdrCloudPlugin.Sdk.Member.ServiceSource.Dto.Input;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 应用级共享数据
    /// </summary>
    public static class XApp
    {
        /// <summary>
        /// 插件中文名称
        /// </summary>
        public static string PluginChz = "云插件";

        /// <summary>
        /// 最近一次获知来源调查的状态
        /// </summary>
        public static MemberProductSurveyStatusDto SurveyInfo;
    }
}
