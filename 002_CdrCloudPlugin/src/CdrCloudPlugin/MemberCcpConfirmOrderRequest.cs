/*
 * Order confirmation request carrying only a coupon code string.
 */
using Newtonsoft.Json;

namespace CdrCloudPlugin
{
    public class MemberCcpConfirmOrderRequest
    {
        private string couponCode;
    }
}
