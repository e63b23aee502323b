namespace CdrCloudPlugin
{
    /// <summary>
    /// 一个 CDR 安装：显示名称、主程序路径、程序目录
    /// </summary>
    public class CdrPathDto
    {
        public string name;
        public string exePath;
        public string programPath;
    }
}
