namespace CdrCloudPlugin;

/// <summary>
/// 每日一贴
/// </summary>
public class CcpDailyTipDto
{
    /// <summary>
    /// 标识符
    /// </summary>
    public long id { get; set; }

    /// <summary>
    /// 标题
    /// </summary>
    public string title { get; set; }

    /// <summary>
    /// URL
    /// </summary>
    public string url { get; set; }

    /// <summary>
    /// 描述
    /// </summary>
    public string description { get; set; }
}
