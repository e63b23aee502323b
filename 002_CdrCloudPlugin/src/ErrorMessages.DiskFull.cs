internal partial class ErrorMessages
{
    /// <summary>
    /// These are compile-time constants, so their text is copied into every assembly that reads
    /// them and is not looked up at run time.
    /// </summary>
    public const string DiskFullMessage = "磁盘空间不足";
    public const string RemoteUnavailableMessage = "无法连接到远程服务器";
}
