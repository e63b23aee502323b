/*
 * Key, value and type strings that make up one dynamic item.
 */
namespace CdrCloudPlugin;

public class CcpDynamicItemVo
{
    public string key { get; set; }
    public string value { get; set; }
    public string type { get; set; }
}
