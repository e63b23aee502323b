namespace CdrCloudPlugin
{
    public class MemberCdrCloudPlugin
    {
    }
}
