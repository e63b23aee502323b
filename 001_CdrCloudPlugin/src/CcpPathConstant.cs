/*
 * Builds every folder path the plugin uses from one per-user root under the local application data
 * folder, so CCP_CACHE_PATH is that root plus \cache. Static readonly fields initialize in textual
 * order, so CCP_PROGRAM_PATH and CCP_MODULE_PATH must stay above the fields that append to them.
 * Moved below them, a dependent field would be built from null and come out as just \cache or a
 * similar rootless path. CCP_FOLDER_NAME is not under the root: it is the add-on's folder inside
 * a drawing application's install folder.
 */
using System;

namespace CdrCloudPlugin
{
    /// <summary>
    /// CCP路径常量
    /// </summary>
    public static class CcpPathConstant
    {

        // ----- 本地应用数据根目录 -----
        public static readonly string LOCAL_DATA_PATH = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        // ----- CDR 安装目录下的插件文件夹 -----
        public static readonly string CCP_FOLDER_NAME = @"Addons\CdrCloudPlugin";

        // ----- 程序根目录 -----
        public static readonly string CCP_PROGRAM_PATH = LOCAL_DATA_PATH + @"\AllaVel\CdrCloudPlugin";

        // ----- 缓存目录 -----
        public static readonly string CCP_CACHE_PATH = CCP_PROGRAM_PATH + @"\cache";

        // ----- 日志目录 -----
        public static readonly string CCP_LOG_PATH = CCP_PROGRAM_PATH + @"\logs";

        // ----- 模块目录 -----
        public static readonly string CCP_MODULE_PATH = CCP_PROGRAM_PATH + @"\modules";
        public static readonly string CCP_MODULE_COMMON_PATH = CCP_MODULE_PATH + @"\common";
        public static readonly string CCP_CSHARP_OPENCV_DLL_PATH = CCP_MODULE_PATH + @"\o61cdfdee9a54eeb945923f25bbf3fdd\CSharp.OpenCv.dll";
        public static readonly string CCP_CSHARP_NPOI_DLL_PATH = CCP_MODULE_PATH + @"\npa8829dab5741bea0cb0b402ad3ba54\NPOI.dll";

        // ----- 系统目录 -----
        public static readonly string CCP_SYSTEM_PATH = CCP_PROGRAM_PATH + @"\system";
        public static readonly string CCP_SYSTEM_FIXED_PLUGIN_PATH = CCP_SYSTEM_PATH + @"\fixed_plugin";
        public static readonly string CCP_SYSTEM_PLUGIN_ICON_PATH = CCP_SYSTEM_PATH + @"\plugin_icon";
        public static readonly string CCP_SYSTEM_ICON_ROOT_PATH = CCP_SYSTEM_PATH + @"\icon";

        // ----- 用户目录 -----
        public static readonly string CCP_USER_PATH = CCP_PROGRAM_PATH + @"\user";
        public static readonly string CCP_USER_PLUGIN_PATH = CCP_USER_PATH + @"\plugin";
        public static readonly string CCP_USER_PLUGIN_ICON_PATH = CCP_USER_PATH + @"\plugin_icon";
        public static readonly string CCP_USER_PLUGIN_MODULE_PATH = CCP_USER_PATH + @"\plugin_module";

        // ----- 工作空间路径 -----
        public static readonly string CCP_WORK_SPACE_PATH = CCP_PROGRAM_PATH + @"\workspace";

    }
}
