internal partial class ErrorMessages
{
    /// <summary>
    /// These are const values, copied into each place that uses them at compile time, so changing
    /// one needs those users rebuilt.
    /// </summary>
    public const string DiskSpaceErrorMessage = "磁盘空间不足";
    public const string BadGatewayMessage = "错误的网关";
    public const string RemoteServerUnreachableMessage = "无法连接到远程服务器";
}
