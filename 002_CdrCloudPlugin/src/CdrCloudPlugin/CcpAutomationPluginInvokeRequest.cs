/*
 * Carries the JSON requests for automation calls that run a plugin, open a plugin window or open
 * the client window, each tagged with an invocation id.
 */
using System;
using Newtonsoft.Json;

namespace CdrCloudPlugin;

public class CcpAutomationPluginInvokeRequest
{
    [JsonProperty("invocationId")] public string invocationId { get; set; } = string.Empty;
    [JsonProperty("pluginId")] public string pluginId { get; set; } = string.Empty;
    /// <summary>
    /// target is stored only as a flag. Any value other than "document" (case ignored), including
    /// null or an unknown word, selects selection mode. Example: "Document" in gives "document"
    /// out, and "shape" in gives "selection" out.
    /// </summary>
    [JsonProperty("target")]
    public string target
    {
        get => preferSelection ? "selection" : "document";
        set => preferSelection = !string.Equals(value, "document", StringComparison.OrdinalIgnoreCase);
    }

    private bool preferSelection = true;
    [JsonProperty("useSelectionIfAvailable")] public bool useSelectionIfAvailable { get; set; } = true;
    [JsonProperty("createBackupBeforeRun")] public bool createBackupBeforeRun { get; set; } = true;
    [JsonProperty("saveAfterRun")] public bool saveAfterRun { get; set; }
    /// <summary>
    /// Json.NET keeps this initial value, so the timeout is 180 when the JSON omits the field.
    /// </summary>
    [JsonProperty("timeoutSeconds")] public int timeoutSeconds { get; set; } = 180;
    [JsonProperty("anchorX")] public double? anchorX { get; set; }
    [JsonProperty("anchorY")] public double? anchorY { get; set; }
    [JsonProperty("executablePath")] public string executablePath { get; set; } = string.Empty;
    [JsonProperty("readOnly")] public bool? readOnly { get; set; }
}

public class CcpAutomationPluginWindowRequest
{
    [JsonProperty("invocationId")] public string invocationId { get; set; } = string.Empty;
    [JsonProperty("pluginId")] public string pluginId { get; set; } = string.Empty;
}

public class CcpAutomationClientWindowRequest
{
    [JsonProperty("invocationId")] public string invocationId { get; set; } = string.Empty;
}
