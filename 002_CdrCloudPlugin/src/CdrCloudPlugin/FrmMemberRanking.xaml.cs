/*
 * Ranking window state: a period key starting at "week", a current page and a page total both
 * starting at zero, an overview record, a Random, and a scroll hint timer. Pages hold
 * OPEN_PAGE_COUNT rows.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using Newtonsoft.Json;
using NLog;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmMemberRanking.xaml 的交互逻辑
    /// </summary>
    public partial class FrmMemberRanking : Window
    {
        // 每次展示的分页数据
        private const int OPEN_PAGE_COUNT = 20;

        private string currentKey = "week";

        private int currentPage = 0;
        private int allPages = 0;
        private MemberCcpRankingOverviewDto rankingOverviewDto = null;

        /// <summary>
        /// One Random is kept per window, because on .NET Framework Random instances created in
        /// quick succession get the same clock seed and repeat the same sequence.
        /// </summary>
        private readonly Random random = new Random();

        /// <summary>
        /// 定时器
        /// </summary>
        DispatcherTimer scrollHintTimer = null;
    }
}
