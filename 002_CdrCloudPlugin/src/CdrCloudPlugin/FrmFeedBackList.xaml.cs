/*
 * State for a feedback list window: a cache of feedback records that starts empty, an optional
 * bool callback, and a closing flag.
 */
using AllaVel.CdrCloudPlugin.Sdk;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace CdrCloudPlugin
{
    /// <summary>
    /// FrmFeedBackList.xaml 的交互逻辑
    /// </summary>
    public partial class FrmFeedBackList : Window
    {
        static readonly Logger LOG = LogManager.GetCurrentClassLogger();
        private List<MemberCcpFeedbackDto> feedbackCache = new List<MemberCcpFeedbackDto>();
        /// <summary>
        /// Null unless assigned, so any call to it must check for null first.
        /// </summary>
        private Func<bool, bool> closeEvent = null;
        private bool isClose = false;
    }
}
