namespace CdrCloudPlugin.Sdk.Member.ServiceSource.Dto.Input
{
    public class MemberProductSurveyStatusDto
    {
        public int braderenResCode { get; set; }
        public long? changeTime { get; set; }
    }
}
