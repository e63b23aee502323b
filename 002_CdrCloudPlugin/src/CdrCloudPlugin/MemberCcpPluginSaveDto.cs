namespace CdrCloudPlugin
{
    public class MemberCcpPluginSaveDto
    {
    }
}
