/*
 * Extra string fields carried in a sync request's extraInfo, including a uuid, custom name,
 * version and url, a static entry and a dll hash.
 */
namespace CdrCloudPlugin;

public class CcpSyncExtraInfoDto
{
    public string uuid { get; set; }
    public string customFlag { get; set; }
    public string customVersion { get; set; }
    public string customUrl { get; set; }
    public string text { get; set; }
    public string customName { get; set; }
    public string staticEntry { get; set; }
    public string dllHash { get; set; }
}
