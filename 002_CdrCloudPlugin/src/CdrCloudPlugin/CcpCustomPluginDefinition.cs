/*
 * Top-level definition of a custom tool. Values not set fall back to definition version 1, a 320
 * by 200 window and an empty control list.
 */
using System.Collections.Generic;

namespace CdrCloudPlugin;

public class CcpCustomPluginDefinition
{
    public int pluginDefinitionVersion { get; set; } = 1;
    public string pluginId { get; set; }
    public string pluginName { get; set; }
    public string pluginVersion { get; set; }
    public string pluginDescription { get; set; }
    public string pluginAuthor { get; set; }
    public string guideUrl { get; set; }
    public double windowWidth { get; set; } = 320;
    public double windowHeight { get; set; } = 200;
    public List<CcpCustomPluginControlDefinition> controls { get; set; } = new();
}
