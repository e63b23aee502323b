namespace CdrCloudPlugin
{
    public class MemberCdrCloudPluginGroupDto
    {
        public string groupId { get; set; }
        public string groupName { get; set; }
    }
}
