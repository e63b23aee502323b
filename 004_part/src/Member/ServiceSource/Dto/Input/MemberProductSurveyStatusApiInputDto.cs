namespace CdrCloudPlugin.Sdk.Member.ServiceSource.Dto.Input
{
    public class MemberProductSurveyStatusApiInputDto
    {
        public string sourceCode { get; set; }
        public string sourceName { get; set; }
        public long changeTime { get; set; }
    }
}
