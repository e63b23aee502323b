namespace AllaVel.CdrCloudPlugin.Sdk
{
    public class MemberCcpMsgVo
    {
    }
}
