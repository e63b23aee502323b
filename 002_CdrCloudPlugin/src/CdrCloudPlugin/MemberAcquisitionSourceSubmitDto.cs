/*
 * Acquisition source submission holding string fields for the survey result code and value, login
 * method, page referer and locale.
 */
using Newtonsoft.Json;

namespace CdrCloudPlugin
{
    public class MemberAcquisitionSourceSubmitDto
    {
        private string surveyResultCode;
        private string surveyResultValue;
        private string loginMethod;
        private string pageReferer;
        private string locale;
    }
}
