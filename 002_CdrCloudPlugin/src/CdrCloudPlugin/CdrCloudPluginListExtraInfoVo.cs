using System.Collections.Generic;

namespace CdrCloudPlugin;

/// <summary>
/// 查询公共列表时的额外信息
/// </summary>
public class CdrCloudPluginListExtraInfoVo
{
    /// <summary>
    /// 功能分类页面显示类型列表
    /// </summary>
    public List<string> displayTypeList { get; set; }

    /// <summary>
    /// 是否排除智能组插件列表
    /// </summary>
    public bool excludeSmartGroupList { get; set; }

    /// <summary>
    /// 是否排除设计需求组插件列表
    /// </summary>
    public bool excludeDesignTaskGroupList { get; set; }

    /// <summary>
    /// 正常查询状态0代表正常插件，1代表智能组插件，2代表白板组插件
    /// </summary>
    public int? queryStatus { get; set; }

    /// <summary>
    /// 授权层级列表
    /// </summary>
    public List<string> authorizationLevelList { get; set; }

    /// <summary>
    /// 查询类型
    /// </summary>
    public string queryType { get; set; }
}
