namespace CdrCloudPlugin.Sdk.Member.Plugin.Dto.Output
{
    public class MemberPluginGroupListApiOutListDto
    {
        public string groupId { get; set; }
        public string groupName { get; set; }
    }
}
