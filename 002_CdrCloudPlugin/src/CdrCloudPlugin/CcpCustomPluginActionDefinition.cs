/*
 * Describes one control action; parameterBinding starts as an empty map rather than null.
 */
using System.Collections.Generic;

namespace CdrCloudPlugin;

public class CcpCustomPluginActionDefinition
{
    public string actionId { get; set; }
    public string actionType { get; set; }
    public string description { get; set; }
    public Dictionary<string, string> parameterBinding { get; set; } = new();
}
