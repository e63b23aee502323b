/*
 * Code-behind for a debug window. Its log text, plugin list and list of long values are static, so
 * every FrmDebug instance shares them and they keep their contents after one window closes and
 * another opens. Each instance has its own selected customer cloud id, one cancellation source,
 * one HttpClient and a concurrent map from string keys to byte-array tasks. Rows in the log grid
 * are numbered from one.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;

namespace CdrCloudPlugin
{
    /// <summary>
    /// Debug 调试窗口
    /// </summary>
    public partial class FrmDebug : Window
    {
        static readonly Logger LOG = LogManager.GetCurrentClassLogger();

        static string m_FontFamilySinSun = "宋体";
        static string m_DefaultAccessToken = "YOUR_ACCESS_TOKEN";

        /// <summary>
        /// Static fields are initialised once per process, not once per window, so anything added
        /// here stays visible to later FrmDebug windows until it is cleared.
        /// </summary>
        static string m_LogBoxText = "";
        static List<MemberCdrCloudPlugin> m_ListPlugins = new List<MemberCdrCloudPlugin> { };
        static List<long> m_Texts = new List<long> { };
        private string m_SelectCustomerCloudId = "";
        /// <summary>
        /// Readonly, so the window keeps one source for its whole life; on .NET Framework a
        /// cancelled source cannot be reset, so cancelling it affects every later use of its token.
        /// </summary>
        private readonly CancellationTokenSource m_uploadedImageCts = new CancellationTokenSource();
        private readonly HttpClient frameHttpClient = new HttpClient();
        /// <summary>
        /// Storing Task&lt;byte[]&gt; instead of byte[] lets a caller that finds an existing key
        /// await the same pending result rather than start another. ConcurrentDictionary allows
        /// adds from several threads without a lock.
        /// </summary>
        private readonly ConcurrentDictionary<string, Task<byte[]>> m_frameImageData = new ConcurrentDictionary<string, Task<byte[]>>();

        public FrmDebug()
        {
            InitializeComponent();
        }


        public bool IsDesigner
        {
            get { return m_IsDesigner; }

            set
            {

                m_IsDesigner = value;
            }
        }

        bool m_IsDesigner = false;

        /// <summary>
        /// 输出日志
        /// </summary>
        /// <param name="text"></param>
        private void WriteLog(string text)
        {
        }


        /// <summary>
        /// 插件表格渲染排序切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void dgCray_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void LogBox_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the row at index 4 gets header 5. LoadingRow fires again
            // when a virtualized row is reused, so the header is set anew each time.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

    }
}
