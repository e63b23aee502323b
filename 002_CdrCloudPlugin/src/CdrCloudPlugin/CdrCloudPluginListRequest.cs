namespace CdrCloudPlugin;

/// <summary>
/// 查询公共列表请求
/// </summary>
public class CdrCloudPluginListRequest
{
    /// <summary>
    /// 查询类型MY_COLLECTION_PLUGIN_LIST我的收藏 FEATURED_PLUGIN_LIST精选 其他代表分类查询
    /// </summary>
    public string queryType { get; set; }

    /// <summary>
    /// 大众类目
    /// </summary>
    public string publicCategory { get; set; }

    /// <summary>
    /// 功能分类
    /// </summary>
    public string functionCategory { get; set; }

    /// <summary>
    /// 功能作用域
    /// </summary>
    public string functionScope { get; set; }

    /// <summary>
    /// 插件名字模糊匹配搜索
    /// </summary>
    public string pluginNameLike { get; set; }

    /// <summary>
    /// 关联授权层级类型
    /// </summary>
    public string relateAuthorizationLevelType { get; set; }

    /// <summary>
    /// 当前页码
    /// </summary>
    public int pageIndex { get; set; }

    /// <summary>
    /// 每页条数
    /// </summary>
    public int pageSize { get; set; }

    /// <summary>
    /// 时间排序
    /// </summary>
    public bool isTimeSort { get; set; } = false;

    /// <summary>
    /// 排除获取功能主页展示列表
    /// </summary>
    public bool excludeGetFuncPageList { get; set; } = false;
}

/// <summary>
/// 插件列表查询响应
/// </summary>
public class CdrCloudPluginListResponse
{
    /// <summary>
    /// 分页插件列表
    /// </summary>
    public Page<CdrCloudPluginListVo> page { get; set; }

    /// <summary>
    /// 额外信息
    /// </summary>
    public CdrCloudPluginListExtraInfoVo extraInfo { get; set; }
}
