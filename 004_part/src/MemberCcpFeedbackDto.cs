namespace AllaVel.CdrCloudPlugin.Sdk
{
    public class MemberCcpFeedbackDto
    {
    }
}
