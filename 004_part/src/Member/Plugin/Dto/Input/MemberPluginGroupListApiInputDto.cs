namespace CdrCloudPlugin.Sdk.Member.Plugin.Dto.Input
{
    public class MemberPluginGroupListApiInputDto
    {
    }
}
