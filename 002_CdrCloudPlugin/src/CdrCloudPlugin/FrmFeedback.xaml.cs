/*
 * State for sending feedback about a plugin. It holds the plugin record and strings for an HTML
 * page, a script method name, file names, and save paths both on disk and inside the drawing
 * document. It also keeps the category, contact and attachment path entered for the feedback,
 * along with a DispatcherTimer and a close flag.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using Newtonsoft.Json;
using NLog;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CdrCloudPlugin
{
    /// <summary>
    /// feedback.xaml 的交互逻辑
    /// </summary>
    public partial class FrmFeedback : Window
    {
        static readonly Logger LOG = LogManager.GetCurrentClassLogger();

        DispatcherTimer timer;

        bool isClose = false;

        /// <summary>
        /// Input 点击 为 true
        /// 预览 对话框 被激活 为false
        /// </summary>
        private bool IsOnceAction = false;

        MemberCdrCloudPlugin pluginComInfo;
        /// <summary>
        /// html 页面
        /// </summary>
        string pluginComHtml = "";
        /// <summary>
        /// js 方法名
        /// </summary>
        string pluginComMethodName = "";
        /// <summary>
        /// 文件名
        /// </summary>
        string pluginComFileName = "";
        /// <summary>
        /// cdr内文件名
        /// </summary>
        string pluginComDocumentName = "";
        /// <summary>
        /// 保存路径
        /// </summary>
        string pluginComSavePath = "";
        /// <summary>
        /// cdr内保存路径
        /// </summary>
        string pluginComDocumentSavePath = "";
        /// <summary>
        /// Unlike the other string fields, these three start as null rather than empty, so checks
        /// on them need string.IsNullOrEmpty rather than a comparison with "".
        /// </summary>
        string feedbackCategory;
        string feedbackContact;
        string feedbackAttachmentPath;
    }
}
