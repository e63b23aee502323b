internal partial class ErrorMessages
{
    /// <summary>
    /// Chinese text shown when the remote server cannot be reached.
    /// </summary>
    public const string RemoteConnectFailedMessage = "无法连接到远程服务器";
}
