namespace AllaVel.CdrCloudPlugin.Sdk
{
    public class MemberCcpProfileDto
    {
    }
}
