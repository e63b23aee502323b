namespace AllaVel.CdrCloudPlugin.Sdk
{
    public class MemberCcpRegionDto
    {
    }
}
