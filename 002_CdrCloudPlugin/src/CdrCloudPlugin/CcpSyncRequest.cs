using System.Collections.Generic;

namespace CdrCloudPlugin;

/// <summary>
/// 同步插件给其他插件
/// </summary>
public class CcpSyncRequest
{
    /// <summary>
    /// 产品类型
    /// </summary>
    public string clientType { get; set; }

    /// <summary>
    /// 同步模式
    /// </summary>
    public string dynamicId { get; set; }

    /// <summary>
    /// 同步类型
    /// </summary>
    public string syncImgType { get; set; }

    /// <summary>
    /// 已知轮廓成员ID列表
    /// </summary>
    public Dictionary<long, long> knownOutlineRingIdList { get; set; }

    /// <summary>
    /// 已知字体ID列表
    /// </summary>
    public Dictionary<long, long> knownFontIdList { get; set; }

    /// <summary>
    /// 额外参数
    /// </summary>
    public CcpSyncExtraInfoDto extraInfo { get; set; }
}
