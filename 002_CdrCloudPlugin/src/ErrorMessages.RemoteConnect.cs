internal partial class ErrorMessages
{
    /// <summary>
    /// Chinese text saying the remote server cannot be reached; a const is compiled into each
    /// caller.
    /// </summary>
    public const string RemoteConnectMessage = "无法连接到远程服务器";
}
