/*
 * Report body describing one plugin file and the host environment: the dll name with extension,
 * the client, the operating system and its bitness, and the design application's language, UI
 * language, locale and version. Every field is a string, including the yes-or-no one, and id is
 * nullable, so it may be left null.
 */
namespace CdrCloudPlugin;

public class CcpCrackLogDto
{
    /// <summary>
    /// 标识符
    /// </summary>
    public long? id { get; set; }

    /// <summary>
    /// 插件dll名字
    /// </summary>
    public string pluginDllNameWithExtension { get; set; }

    /// <summary>
    /// CDR是否破解
    /// </summary>
    public string hasCrackCdr { get; set; }

    /// <summary>
    /// 客户端
    /// </summary>
    public string clientName { get; set; }

    /// <summary>
    /// 操作系统
    /// </summary>
    public string osName { get; set; }

    /// <summary>
    /// 操作系统位数
    /// </summary>
    public string osArchitecture { get; set; }

    /// <summary>
    /// CDR语言
    /// </summary>
    public string language { get; set; }

    /// <summary>
    /// CDR ui 语言
    /// </summary>
    public string uiLanguage { get; set; }

    /// <summary>
    /// CDR 地区
    /// </summary>
    public string localeName { get; set; }

    /// <summary>
    /// CDR版本
    /// </summary>
    public string cdrVersion { get; set; }
}
