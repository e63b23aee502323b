/*
 * Plugin id plus installed version, with the version stored as a double.
 */
namespace CdrCloudPlugin;

/// <summary>
/// 本地插件信息快照
/// </summary>
public class CcpLocalPluginSnapshot
{
    public long pluginId { get; set; }
    public double currentVersion { get; set; }
}
