/// <summary>
/// Holds three fixed Chinese-language error message strings as public constants.
/// </summary>
internal class ErrorTexts
{
    public const string ErrorText1 = "磁盘空间不足";
    public const string ErrorText2 = "错误的网关";
    public const string ErrorText3 = "无法连接到远程服务器";
}
