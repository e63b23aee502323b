/*
 * State for the invitation records window, shown in pages of at most OPEN_RECORD_MAX_COUNT rows.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using Newtonsoft.Json;
using NLog;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace CdrCloudPlugin
{
    public partial class FrmInvite : Window
    {
        static readonly Logger LOG = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 最多显示的条数，可能数量不一定和这个相等
        /// </summary>
        static readonly int OPEN_RECORD_MAX_COUNT = 20;

        /// <summary>
        /// Static, so the total and the current page carry over between window instances until
        /// reset. For example, 45 records at 20 a page make three pages.
        /// </summary>
        static long m_CustomerTotalCount = 0;
        static long m_CurrentPage = 0;

        static string m_FontFamilySinSun = "宋体";
    }
}
