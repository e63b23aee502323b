/*
 * Response envelope with an int code, a message, and a Page of coupon entries as its result.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using Newtonsoft.Json;

namespace CdrCloudPlugin
{
    public class MemberCcpCouponListResponse
    {
        private int code;
        private Page<MemberCcpCouponVo> result;
        private string message;
    }
}
