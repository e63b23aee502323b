/*
 * State for the member info window: a message cache, coupon table data, and paging for records
 * (OPEN_RECORD_MAX_COUNT, 10 a page) and coupons (OPEN_COUPON_MAX_COUNT, 5 a page). The record
 * totals, the record page and the coupon page are static, so all instances share them and they
 * outlive a closed window. The coupon page total belongs to each instance. displayPageIds is a
 * HashSet, so adding the same id twice leaves one entry.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using Newtonsoft.Json;
using NLog;
using System.Collections.Generic;
using System.Management;
using System.ComponentModel.Design;
using System.Windows;
using System.Windows.Threading;
using static System.Net.Mime.MediaTypeNames;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using ZXing;

namespace CdrCloudPlugin
{
    public partial class FrmMemberInfo : Window
    {
        static readonly Logger LOG = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Being const, this string is compiled into each place that uses it.
        /// </summary>
        private const string BADGE_DOT_CONTENT = "dot";

        private List<MemberCcpMsgVo> messageCache = new List<MemberCcpMsgVo>();

        private bool isClose = false;

        /// <summary>
        /// 最多显示的条数
        /// </summary>
        static readonly int OPEN_RECORD_MAX_COUNT = 10;
        /// <summary>
        /// 接口返回的 res
        /// </summary>
        static long m_CustomerTotalCount = 0;
        /// <summary>
        /// 当前的页码数 接口返回的 res
        /// </summary>
        static long m_CurrentPage = 0;

        /// <summary>
        /// 优惠券组件表格的数据源
        /// </summary>
        List<MemberCcpCouponVo> couponSourceList = new List<MemberCcpCouponVo> { };
        /// <summary>
        /// 当前展示的分页 list 临时id key 分页id  value 记录所有的id的对象
        /// </summary>
        HashSet<long> displayPageIds = new HashSet<long> { };
        /// <summary>
        /// 优惠券组件表格的分页数
        /// </summary>
        static readonly int OPEN_COUPON_MAX_COUNT = 5;
        /// <summary>
        /// 优惠券最待 pageCurr
        /// </summary>
        long m_CouponAllPages = 0;
        /// <summary>
        /// 优惠券当前的页码 pageCurr
        /// </summary>
        static long m_CouponCurrentPage = 0;
        /// <summary>
        /// Static and null until assigned; every FrmMemberInfo instance reads the same value.
        /// </summary>
        static string fontFamily;
    }
}
