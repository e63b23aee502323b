namespace CdrCloudPlugin
{
    public class MemberCcpLoginResponse
    {
    }
}
