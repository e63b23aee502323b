/*
 * Names one plugin, by id and name, together with the reason it was reported invalid.
 */
namespace CdrCloudPlugin;

public class CcpPluginInvalidDetail
{
    public long pluginId { get; set; }
    public string pluginName { get; set; }
    public string invalidError { get; set; }
}
