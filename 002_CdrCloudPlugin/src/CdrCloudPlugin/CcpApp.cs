/*
 * Reads the web app id and key from assembly metadata when the type initializes, and keeps a few
 * shared run settings. GetAssemblyMetadata scans the executing assembly's
 * AssemblyMetadataAttribute entries for an exact, case-sensitive key match and returns the trimmed
 * value. A missing or blank entry gives an empty string, so both fields end up empty rather than
 * null.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows;
using Corel.Interop.VGCore;
using Newtonsoft.Json;
using NLog;

namespace CdrCloudPlugin;

public class CcpApp
{
    #region 读取配置参数

    private static string ResolveExpectedAppId()
    {
        var fromProperty = GetAssemblyMetadata("CdrCloudPluginAppId");
        if (!string.IsNullOrWhiteSpace(fromProperty))
        {
            return fromProperty;
        }

        return string.Empty;
    }

    private static string ResolveExpectedAppKey()
    {
        var fromProperty = GetAssemblyMetadata("CdrCloudPluginAppKey");
        if (!string.IsNullOrWhiteSpace(fromProperty))
        {
            return fromProperty;
        }

        return string.Empty;
    }

    private static string GetAssemblyMetadata(string key)
    {
        var value = Assembly.GetExecutingAssembly()
            .GetCustomAttributes<AssemblyMetadataAttribute>()
            .FirstOrDefault(attribute => string.Equals(attribute.Key, key, StringComparison.Ordinal))
            ?.Value;

        // Example: a value of " id1 " comes back as "id1", and a value of only spaces comes back
        // empty.
        return string.IsNullOrWhiteSpace(value) ? string.Empty : value.Trim();
    }

    #endregion

    #region MD5校验

    private enum AppRunMode
    {
        Plugin,
        CustomPlugin,
        Automation
    }

    private static string CcpWebAppId = ResolveExpectedAppId();
    private static string CcpWebAppKey = ResolveExpectedAppKey();

    #endregion

    [JsonProperty("updateTime")] public static string updateTime = string.Empty;

    private static string appVersion = string.Empty;

    private static AppRunMode appRunMode = AppRunMode.Plugin;
}
