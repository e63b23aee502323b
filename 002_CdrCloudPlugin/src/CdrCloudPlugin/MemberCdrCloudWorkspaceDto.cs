namespace CdrCloudPlugin
{
    public class MemberCdrCloudWorkspaceDto
    {
    }
}
