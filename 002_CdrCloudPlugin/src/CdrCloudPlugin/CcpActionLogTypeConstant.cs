/*
 * Defines the fixed type strings that tag client action records, one static readonly field per
 * user action. Each value follows an Area-Action pattern, with the area being Register-, Login-,
 * Plugin- or Cdr-. Because the fields are static readonly rather than const, their values are set
 * when the type initializes, so they cannot be used as switch case labels or attribute arguments.
 */
namespace CdrCloudPlugin;

/// <summary>
/// 云插件操作记录类型常量
/// </summary>
public static class CcpActionLogTypeConstant
{
    #region 会员相关

    #region 注册

    /// <summary>
    /// Registration is split by account kind, and the two values differ only after the hyphen.
    /// </summary>
    public static readonly string REGISTER_NORMAL_MEMBER = "Register-NormalMember";
    public static readonly string REGISTER_TEAM_MEMBER = "Register-TeamMember";

    #endregion

    #region 登录

    public static readonly string LOGIN_PLUGIN = "Login-Plugin";

    #endregion

    #endregion

    #region 插件相关

    #region 运行

    /// <summary>
    /// Values in this region share the Plugin- prefix; this is the only one that names a run rather
    /// than a click.
    /// </summary>
    public static readonly string RUN_PLUGIN = "Plugin-Run";
    public static readonly string CLICK_ADD_PLUGIN = "Plugin-ClickAddPlugin";
    public static readonly string CLICK_FREE_TOOL = "Plugin-ClickFreeTool";
    public static readonly string CLICK_CUSTOM_ACTION = "Plugin-ClickCustomAction";

    #endregion

    #region 自定义插件

    /// <summary>
    /// These cover a custom action's whole lifecycle: create, save, import, export and run, each
    /// with its own value.
    /// </summary>
    public static readonly string CREATE_CUSTOM_ACTION = "Plugin-CreateCustomAction";
    public static readonly string SAVE_CUSTOM_ACTION = "Plugin-SaveCustomAction";
    public static readonly string IMPORT_CUSTOM_ACTION = "Plugin-ImportCustomAction";
    public static readonly string EXPORT_CUSTOM_ACTION = "Plugin-ExportCustomAction";
    public static readonly string RUN_CUSTOM_ACTION = "Plugin-RunCustomAction";

    #endregion

    #region 广告点击

    public static readonly string CLICK_AD = "Plugin-ClickAd";

    #endregion

    #region 搜索

    public static readonly string SEARCH_BUYED_PLUGIN = "Plugin-SearchBuyedPlugin";
    public static readonly string CLICK_SEARCH = "Plugin-ClickSearch";

    #endregion

    #endregion

    #region 草图相关

    /// <summary>
    /// Every value in this region starts with Cdr-, whatever the region is titled. The prefix is
    /// what the string carries, not the region.
    /// </summary>
    public static readonly string CLICK_XHS_SHOP = "Cdr-ClickXhsShop";
    public static readonly string CLICK_EDIT_GROUP = "Cdr-ClickEditGroup";
    public static readonly string CLICK_SYNC = "Cdr-ClickSync";
    public static readonly string CLICK_GUIDE = "Cdr-ClickGuide";
    public static readonly string CLICK_FEEDBACK = "Cdr-ClickFeedback";
    public static readonly string CLICK_CONTACT = "Cdr-ClickContact";
    public static readonly string CLICK_MEMBER_INFO = "Cdr-ClickMemberInfo";
    public static readonly string CLICK_INVITE = "Cdr-ClickInvite";
    public static readonly string CLICK_ABOUT = "Cdr-ClickAbout";
    public static readonly string CLICK_CUSTOM_DEV = "Cdr-ClickCustomDev";
    public static readonly string CLICK_UNINSTALL = "Cdr-ClickUninstall";
    public static readonly string CLICK_OFFICIAL_WEBSITE = "Cdr-ClickOfficialWebsite";
    public static readonly string CLICK_TEAM_MEMBER = "Cdr-ClickTeamMember";
    public static readonly string CLICK_DOUYIN = "Cdr-ClickDouyin";
    public static readonly string CLICK_XIAO_HONG_SHU = "Cdr-ClickXiaoHongShu";
    public static readonly string CLICK_BILIBILI = "Cdr-ClickBilibili";
    public static readonly string CLICK_WECHAT_PUBLIC_ACCOUNT = "Cdr-ClickWechatPublicAccount";
    public static readonly string CLICK_WECHAT_MINI_APP = "Cdr-ClickWechatMiniApp";
    public static readonly string CLICK_AD_MANAGER = "Cdr-ClickAdManager";
    public static readonly string CLICK_DISCOUNT_CODE = "Cdr-ClickDiscountCode";
    public static readonly string CLICK_QQ_GROUP = "Cdr-ClickQqGroup";
    public static readonly string CLICK_DEBUG = "Cdr-ClickDebug";

    #endregion
    
    #region 登录

    /// <summary>
    /// This is a second login region, placed after the rest. LOG_OUT_PLUGIN uses the Login- prefix,
    /// while the value below it uses Plugin- even though it sits here.
    /// </summary>
    public static readonly string LOG_OUT_PLUGIN = "Login-LogOutPlugin";
    public static readonly string CLICK_EDIT_GROUP_TUTORIAL = "Plugin-ClickEditGroupTutorial";

    #endregion
}
