namespace CdrCloudPlugin.Sdk.Member.PluginGroup.Dto.Input
{
    public class MemberCdrCloudPluginGroupAddApiInputDto
    {
        public string addGroupName { get; set; }
    }
}
