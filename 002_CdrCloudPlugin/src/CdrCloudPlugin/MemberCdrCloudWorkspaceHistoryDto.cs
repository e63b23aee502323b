namespace CdrCloudPlugin
{
    public class MemberCdrCloudWorkspaceHistoryDto
    {
    }
}
