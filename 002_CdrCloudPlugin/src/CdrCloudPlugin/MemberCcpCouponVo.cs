/*
 * One coupon, holding its code, its title and a sitewide flag.
 */
namespace CdrCloudPlugin
{
    public class MemberCcpCouponVo
    {
        private string code;
        private string title;
        private bool sitewideFlag;
    }
}
