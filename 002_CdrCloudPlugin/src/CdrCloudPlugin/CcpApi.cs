/*
 * Holds the web service address, key material and every endpoint path the client calls, as mutable
 * static strings grouped by feature. Each endpoint is an interpolated string built once, when the
 * type is first used, from PUBLIC_API_PREFIX_URL or REST_API_PREFIX_URL. So each endpoint is a
 * path only with no host; SERVER_URL is kept apart. Static initializers run in textual order, so
 * the two prefixes must stay above every endpoint that reads them. Reassigning a prefix later
 * changes none of the endpoints already built. No field here except the server key is read-only,
 * so reassigning one affects every caller.
 */
namespace CdrCloudPlugin;

public class CcpApi
{
    #region 服务器相关

    /// <summary>
    /// This field holds the host part only. Every endpoint below starts with a slash, so the two
    /// join without an extra separator. The field is not read-only, so the host can be reassigned
    /// at run time without touching any path.
    /// </summary>
    public static string SERVER_URL = "https://proxy.cloudtools.example";
    /// <summary>
    /// This is the only read-only key. It is stored as PEM text, with its line breaks written as \n
    /// escapes so the whole block fits in one literal.
    /// </summary>
    public static readonly string SERVER_PUBLIC_KEY = "-----BEGIN PUBLIC KEY-----\nMFwwDQYJKoZIhvcNAQEBBQADSwAwSAJBAJMmk1/bZtsBe81p4+32N4Wanlxp8cxy\nWlH/Jao6lL1NC04JmGpE/n+XEfEQfQZ2LHcOjyztNN+6uoG2+nsmv9MCAwEAAQ==\n-----END PUBLIC KEY-----";
    /// <summary>
    /// Both client key fields start as empty strings and are writable. Anything reading them must
    /// expect an empty value until they are assigned.
    /// </summary>
    public static string CLIENT_PUBLIC_KEY = string.Empty;
    public static string CLIENT_PRIVATE_KEY = string.Empty;

    /// <summary>
    /// Each endpoint initializer below reads this prefix, so it must be declared before them. If it
    /// were moved below, it would still be null when read, and interpolation would give
    /// "/MemberCcp/register" instead of "/api/public/MemberCcp/register".
    /// </summary>
    public static string PUBLIC_API_PREFIX_URL = "/api/public";
    /// <summary>
    /// This prefix is used only by the check-update, action-log, feedback and daily-tip endpoints
    /// in this class; every other endpoint uses the public prefix.
    /// </summary>
    public static string REST_API_PREFIX_URL = "/api/rest";

    #endregion

    #region 插件相关

    /// <summary>
    /// Traced value: "/api/rest/CdrCloudPlugin/checkUpdate_v3". The _v3 suffix is part of the
    /// literal, so pointing at another version means editing only this string.
    /// </summary>
    public static string CCP_CHECK_UPDATE_URL = $"{CcpApi.REST_API_PREFIX_URL}/CdrCloudPlugin/checkUpdate_v3";
    public static string CCP_ACTION_LOG_URL = $"{CcpApi.REST_API_PREFIX_URL}/CdrCloudPlugin/saveActionLog";

    /// <summary>
    /// Unlike the two paths above, this one is built from the public prefix, giving
    /// "/api/public/CdrCloudPlugin/saveCrackLog".
    /// </summary>
    public static string CCP_CRACK_LOG_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPlugin/saveCrackLog";

    #region 会员登录

    /// <summary>
    /// Captcha, SMS, register, reset, find-account and login are separate paths under the public
    /// prefix. The login path carries its _v2 version in the literal.
    /// </summary>
    public static string CCP_IMAGE_CAPTCHA_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpImageCaptcha/getImageCaptcha";

    public static string CCP_SEND_REGISTER_SMS_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpSms/sendMobileVerifyCodeSms";

    public static string CCP_RESET_PASSWORD_SMS_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpSms/sendResetPasswordSms";

    public static string CCP_REGISTER_URL = $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcp/register";

    public static string CCP_RESET_PASSWORD_URL = $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcp/resetPassword";

    public static string CCP_FIND_ACCOUNT_URL = $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcp/findAccount";

    public static string CCP_LOGIN_URL = $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcp/loginPlugin_v2";

    /// <summary>
    /// Four paths serve WeChat login: QR code, polling, SMS code and mobile binding. This class
    /// only stores them, so any required call order lies with the callers.
    /// </summary>
    public static string CCP_WECHAT_LOGIN_QRCODE_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpWechat/getWechatLoginQrcode";

    public static string CCP_WECHAT_LOGIN_POLL_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpWechat/pollingWechatLoginResult";

    public static string CCP_WECHAT_LOGIN_SEND_SMS_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpWechat/sendBindMobileVerifyCode";

    public static string CCP_WECHAT_LOGIN_BIND_MOBILE_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpWechat/bindMobileAndFinalRegistration";

    /// <summary>
    /// Log-out uses the same public prefix and MemberCcp controller as login.
    /// </summary>
    public static string CCP_LOG_OUT_URL = $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcp/logOutPlugin";

    #endregion

    #region 功能页面加载

    public static string CCP_PLUGIN_CATEGORY_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginPluginCategory/getPluginCategoryList";

    #endregion

    #region 教程页面

    public static string CCP_TUTORIAL_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginPlugin/getCdrCloudPluginTutorialPageV2";

    #endregion

    #region 会员中心页

    public static string CCP_PAY_STATUS_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcp/getMemberPayStatus";

    public static string CCP_INSTALL_EVENT_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPlugin/processPluginInstallEvent";

    public static string CCP_SERVER_TIME_URL = $"{CcpApi.PUBLIC_API_PREFIX_URL}/Public/getServerTimestampMillisecond";

    public static string CCP_TAOBAO_TIME_URL = $"{CcpApi.PUBLIC_API_PREFIX_URL}/Public/getTaobaoTimestampMillisecond";

    #endregion

    #region 广告点击

    public static string CCP_AD_CLICK_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPlugin/onAdClicked";

    #endregion

    #region 功能请求

    public static string CCP_SUBMIT_REQUEST_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginFunctionRequest/submitFunctionRequest";

    #endregion

    #region 发生错误

    public static string CCP_SEND_ERROR_LOG_URL = $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcp/sendPluginErrorLog";

    #endregion

    #region 功能页面

    #region 插件列表

    /// <summary>
    /// This path ends in a capital V2, while others use _v2 or _v3. Nothing here normalises case,
    /// so the literal must match the server exactly.
    /// </summary>
    public static string CCP_PLUGIN_LIST_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPlugin/getPluginListByCategoryV2";

    #endregion

    #region 群插件转换按钮

    public static string CCP_SYNC_URL = $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPlugin/sync";

    #endregion

    #region 单个插件按钮

    public static string CCP_DLL_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPlugin/getCdrCloudPluginDllPath";

    #endregion

    #region 工具栏按钮

    /// <summary>
    /// Despite its generic name, this field resolves to the save action of the CdrCloudPluginVip
    /// controller: "/api/public/CdrCloudPluginVip/save".
    /// </summary>
    public static string CCP_SAVE_URL = $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginVip/save";

    #endregion

    #region 开通引导

    /// <summary>
    /// Order confirm, renew, save, VIP price and VIP order all address the CdrCloudPluginVip
    /// controller under the public prefix.
    /// </summary>
    public static string CCP_ORDER_CONFIRM_URL = $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginVip/getOrderConfirm";

    #endregion

    #region 群

    public static string CCP_SAVE_GROUP_PLUGIN_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPlugin/saveGroupPlugin";

    public static string CCP_SMART_GROUP_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginPlugin/smartGroupPluginList";

    #endregion

    #region 续费

    public static string CCP_RENEW_PLUGIN_URL = $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginVip/getRenew";

    #endregion

    #region 如何收取

    public static string CCP_PUBLISH_MODULE_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginPluginModule/getPublishPluginModuleDetail";

    #endregion

    #region 关于我们

    /// <summary>
    /// Although filed under the about-us region, this resolves to a MemberCcp device check:
    /// "/api/public/MemberCcp/checkCdrCloudPluginDeviceLegal".
    /// </summary>
    public static string CCP_CHECK_DEVICE_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcp/checkCdrCloudPluginDeviceLegal";

    #endregion

    #region 消息中心

    public static string CCP_MSG_LIST_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginCommonMsgRecord/getMessageList";

    public static string CCP_MSG_MARK_READ_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginCommonMsgRecord/markMsgRead";

    /// <summary>
    /// This resolves to markAllMsgRead, so "clean" here means marking every message read, not
    /// deleting messages.
    /// </summary>
    public static string CCP_MSG_CLEAN_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginCommonMsgRecord/markAllMsgRead";

    #endregion

    #region 优惠券

    public static string CCP_COUPON_LIST_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginCouponNumber/queryCouponNumber";

    #endregion

    #region 意见反馈

    /// <summary>
    /// The list, view-time and finish feedback paths all use the rest prefix.
    /// </summary>
    public static string CCP_FEEDBACK_LIST_URL =
        $"{CcpApi.REST_API_PREFIX_URL}/CdrCloudPluginFeedback/queryFeedback";

    public static string CCP_FEEDBACK_VIEW_TIME_URL =
        $"{CcpApi.REST_API_PREFIX_URL}/CdrCloudPluginFeedback/updateFeedBackAppClicked";

    public static string CCP_FEEDBACK_FINISH_URL =
        $"{CcpApi.REST_API_PREFIX_URL}/CdrCloudPluginFeedback/updateFeedbackProcess";

    /// <summary>
    /// This sits in the feedback region but addresses the coupon controller under the public
    /// prefix, unlike the three feedback paths above it.
    /// </summary>
    public static string CCP_COUPON_MARK_READ_URL = $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginCouponNumber/clickCouponNumber";

    #endregion

    #region 插件默认参数

    public static string CCP_SAVE_SETTING_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpSetting/saveCdrCloudPluginSetting";

    #endregion

    #region 打开CDR

    /// <summary>
    /// Local shortcut icons have three paths, for query, save and delete, on one controller.
    /// </summary>
    public static string CCP_SHORTCUT_ICON_LIST_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpLocalShortcut/queryMemberCcpLocalShortcut";

    public static string CCP_SHORTCUT_ICON_SAVE_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpLocalShortcut/saveMemberCcpLocalShortcut";

    public static string CCP_SHORTCUT_ICON_DELETE_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpLocalShortcut/deleteMemberCcpLocalShortcut";


    #endregion

    #region 云端空间

    /// <summary>
    /// List, upload, download and delete act on current cloud assets; the three history paths below
    /// act on an asset's stored versions.
    /// </summary>
    public static string CCP_CLOUD_WORKSPACE_LIST_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpCloudAsset/list";

    public static string CCP_CLOUD_WORKSPACE_UPLOAD_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpCloudAsset/upload";

    public static string CCP_CLOUD_WORKSPACE_DOWNLOAD_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpCloudAsset/download";

    public static string CCP_CLOUD_WORKSPACE_DELETE_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpCloudAsset/delete";

    public static string CCP_CLOUD_WORKSPACE_HISTORY_LIST_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpCloudAsset/listVersionInfo";

    public static string CCP_CLOUD_WORKSPACE_HISTORY_DOWNLOAD_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpCloudAsset/downloadHistoryVersion";

    public static string CCP_CLOUD_WORKSPACE_HISTORY_DELETE_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpCloudAsset/deleteHistoryVersion";

    #endregion

    #region 分销相关

    public static string CCP_APPLY_PROMOTER_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpDistributionPromoter/applyPromoter";
    
    public static string CCP_INVITE_DATA_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginInviteData/getPersonalInviteData";

    public static string CCP_INVITE_OVERVIEW_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginInviteData/getInviteDataOverview";

    #endregion

    #region 会员会员资料

    /// <summary>
    /// This region holds more than profile calls: ranking, region data, customers, materials,
    /// surveys and the access token path, all under the public prefix.
    /// </summary>
    public static string CCP_MEMBER_PROFILE_QUERY_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpProfile/queryMemberCcpProfile";

    public static string CCP_MEMBER_PROFILE_SAVE_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpProfile/saveMemberCcpProfile";

    public static string CCP_MEMBER_RANKING_OVERVIEW_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginMemberRanking/getOverviewSummary";

    public static string CCP_MEMBER_RANKING_LIST_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginMemberRanking/getMemberRankingList";

    public static string CCP_MEMBER_REGION_DATA_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpRegion/queryMemberCcpRegionDataList";
        
    /// <summary>
    /// Customer list and save end in _v2, while delete and batch import have no suffix. Changing
    /// one path's version leaves the others unchanged.
    /// </summary>
    public static string CCP_MEMBER_CUSTOMER_LIST_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPlusMemberCcpCustomer/getMemberCcpCustomerList_v2";

    public static string CCP_MEMBER_CUSTOMER_SAVE_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPlusMemberCcpCustomer/saveCustomer_v2";

    public static string CCP_MEMBER_CUSTOMER_DELETE_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPlusMemberCcpCustomer/deleteCustomer";

    public static string CCP_MEMBER_CUSTOMER_IMPORT_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPlusMemberCcpCustomer/batchImportCustomer";

    public static string CCP_MEMBER_MATERIAL_LIST_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpMaterial/queryMemberCcpMaterialList";

    public static string CCP_MEMBER_MATERIAL_SAVE_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpMaterial/saveMemberCcpMaterial";

    public static string CCP_MEMBER_MATERIAL_DELETE_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpMaterial/deleteMemberCcpMaterial";

    public static string CCP_MEMBER_SURVEY_STATUS_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpSurvey/getSurveyStatus";

    public static string CCP_MEMBER_SOURCE_SUBMIT_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpSurvey/submitSourceSurvey";

    public static string CCP_MEMBER_EXPERIENCE_SUBMIT_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcpSurvey/submitExperienceSurvey";

    public static string CCP_PLUGIN_GROUP_LIST_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginGroup/getPluginGroupList";

    public static string CCP_PLUGIN_GROUP_ADD_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginGroup/addPluginGroup";

    public static string CCP_PLUGIN_GROUP_MODIFY_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginGroup/modifyPluginGroup";

    public static string CCP_GET_ACCESS_TOKEN_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcp/getAccessToken";

    #endregion

    #region 会员中心

    public static string CCP_VIP_PRICE_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginVip/listCdrCloudPluginVipPrice_v2";

    public static string CCP_VIP_ORDER_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginVip/getOrder";

    #endregion

    #region 团队会员账号升级

    public static string CCP_UPGRADE_TEAM_USER_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/MemberCcp/upgradeTeamUser";

    #endregion

    #region 收藏相关

    /// <summary>
    /// Favourites have three paths: query the ids, add one and delete one.
    /// </summary>
    public static string CCP_FAV_ID_LIST_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginFav/queryFavId";

    public static string CCP_FAV_ADD_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginFav/addFav";

    public static string CCP_FAV_DELETE_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginFav/deleteFav";

    #endregion

    #region 每日一贴

    /// <summary>
    /// Daily tips is the one region after feedback that uses the rest prefix.
    /// </summary>
    public static string CCP_DAILY_TIP_LIST_URL =
        $"{CcpApi.REST_API_PREFIX_URL}/CdrCloudPlugin/getDailyTipList";

    #endregion
    
    #region 设计需求
    
    /// <summary>
    /// Design tasks have four paths, for query, publish, apply and contact, on one controller.
    /// </summary>
    public static string CCP_DESIGN_TASK_LIST_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginDesignTask/queryDesignTask";
    
    public static string CCP_DESIGN_TASK_PUBLISH_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginDesignTask/publishDesignTask";
    
    public static string CCP_DESIGN_TASK_APPLY_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginDesignTask/applyDesignTask";
    
    public static string CCP_DESIGN_TASK_CONTACT_URL =
        $"{CcpApi.PUBLIC_API_PREFIX_URL}/CdrCloudPluginDesignTask/contactDesignTask";

    #endregion

    #endregion

    #endregion
}
