namespace CdrCloudPlugin;

/// <summary>
/// 插件组信息视图对象
/// </summary>
public class CdrCloudPluginGroupVo
{
    /// <summary>
    /// 组名
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// 描述
    /// </summary>
    public string description { get; set; }
}
