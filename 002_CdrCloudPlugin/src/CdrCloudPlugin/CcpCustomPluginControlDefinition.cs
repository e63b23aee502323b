/*
 * Describes one control on a custom tool's window: its type, title, bindings, requested action,
 * mock JSON reply, default value, and position and size as doubles. It also holds its own list of
 * actions, which starts empty.
 */
using System.Collections.Generic;

namespace CdrCloudPlugin;

public class CcpCustomPluginControlDefinition
{
    public string controlId { get; set; }
    public string componentType { get; set; }
    public string title { get; set; }
    public string readableBinding { get; set; }
    public string writableBinding { get; set; }
    public string requestActionId { get; set; }
    public string mockResponseJson { get; set; }
    public string defaultValue { get; set; }
    public double x { get; set; }
    public double y { get; set; }
    public double width { get; set; }
    public double height { get; set; }
    public List<CcpCustomPluginActionDefinition> actions { get; set; } = new();
}
