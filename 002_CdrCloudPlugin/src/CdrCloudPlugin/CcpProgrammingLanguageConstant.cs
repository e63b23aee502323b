/*
 * Upper-case tags for plugin source languages. They are static readonly rather than const, like
 * the other constant classes here.
 */
namespace CdrCloudPlugin;

public static class CcpProgrammingLanguageConstant
{
    #region 语言类型

    public static readonly string VBNET = "VBNET";
    public static readonly string VB6 = "VB6";
    public static readonly string CPP = "CPP";
    public static readonly string CSHARP = "CSHARP";
    public static readonly string DELPHI = "DELPHI";

    #endregion
}
