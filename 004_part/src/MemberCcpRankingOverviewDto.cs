namespace AllaVel.CdrCloudPlugin.Sdk
{
    public class MemberCcpRankingOverviewDto
    {
    }
}
