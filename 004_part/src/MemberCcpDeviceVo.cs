namespace AllaVel.CdrCloudPlugin.Sdk
{
    public class MemberCcpDeviceVo
    {
    }
}
