namespace CdrCloudPlugin.Sdk.Member.PluginGroup.Dto.Input
{
    public class MemberCdrCloudPluginGroupModifyApiInputDto
    {
        public string groupId { get; set; }
        public string modGroupName { get; set; }
    }
}
