using Newtonsoft.Json;

namespace CdrCloudPlugin;

/// <summary>
/// 广告数据传输类
/// </summary>
public class CcpAdDto
{
    /// <summary>
    /// 标识符
    /// </summary>
    public long id { get; set; }
    
    /// <summary>
    /// 广告图片url
    /// </summary>
    [JsonProperty("img_url")]
    public string imgUrl { get; set; }

    /// <summary>
    /// 广告链接
    /// </summary>
    [JsonProperty("action_url")]
    public string actionUrl { get; set; }

    /// <summary>
    /// 角标
    /// </summary>
    [JsonProperty("corner")]
    public string corner { get; set; }
}
