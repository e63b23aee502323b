/// <summary>
/// Const values are copied into calling assemblies, so rebuild callers after edits.
/// </summary>
internal class ErrorMessages
{
    public const string DiskFullMessage = "磁盘空间不足";
    public const string BadGatewayMessage = "错误的网关";
    public const string RemoteConnectMessage = "无法连接到远程服务器";
}
