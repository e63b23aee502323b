internal partial class ConfigStrings
{
    /// <summary>
    /// These static fields are shared by every caller in the application domain, not per instance.
    /// </summary>
    private static readonly NLog.Logger logger;
    private static string text1;
    private static string text2;
    private static string text3;
    private static string text4;
    private static string text5;
    private static string text6;
    private static string text7;
    private static string text8;
    private static string text9;
    private static string text10;
    private static string text11;
    private static string text12;
    private static string text13;
    private static string text14;
}
