internal class ErrorMessages
{
    /// <summary>
    /// Shown to users unchanged; const values are copied into every caller at compile time.
    /// </summary>
    public const string DiskFullMessage = "磁盘空间不足";
    public const string BadGatewayMessage = "错误的网关";
    public const string RemoteConnectFailedMessage = "无法连接到远程服务器";
}
