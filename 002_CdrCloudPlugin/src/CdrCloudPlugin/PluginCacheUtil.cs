using CdrCloudPlugin.Sdk.Member.Plugin.Dto.Input;
using CdrCloudPlugin.Sdk.Member.Plugin.Dto.Output;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 插件数据缓存：分组列表查询一次后保留，清除缓存后重新向服务端查询
    /// </summary>
    public static class PluginCacheUtil
    {
        private static MemberPluginGroupListApiOutDto pluginGroupListCache;

        public static void ClearPluginGroupListCache()
        {
            pluginGroupListCache = null;
        }

        public static MemberPluginGroupListApiOutDto GetPluginGroupList(MemberPluginGroupListApiInputDto apiInput)
        {
            if (pluginGroupListCache == null)
            {
                MemberPluginGroupListApiOutDto groupList = MemberClient.GetCdrCloudPluginGroupList(apiInput).FromJson<MemberPluginGroupListApiOutDto>();
                if (groupList != null && groupList.list != null)
                {
                    pluginGroupListCache = groupList;
                }
                return groupList ?? new MemberPluginGroupListApiOutDto();
            }
            return pluginGroupListCache;
        }
    }
}
