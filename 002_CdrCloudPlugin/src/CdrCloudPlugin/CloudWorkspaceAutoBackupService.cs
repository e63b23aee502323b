/*
 * Static state for automatic cloud workspace backup. It keeps one BackupState with modification
 * flags and times, the current file path, counts of received change and save notifications, the
 * last property string and a status callback, with a shared lock object. Everything is static, so
 * the whole process shares one backup state.
 */
using System;

namespace CdrCloudPlugin
{
    public static class CloudWorkspaceAutoBackupService
    {
        #region 常量

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private static readonly object lockObj = new object();
        private static readonly TimeSpan DebounceInterval;
        private static readonly TimeSpan IdleWindow;
        /// <summary>
        /// System.Threading.Timer runs its callback on a thread-pool thread, so any WPF work
        /// started from it must go through the dispatcher.
        /// </summary>
        private static System.Threading.Timer debounceTimer;

        #endregion

        #region 状态

        private class BackupState
        {
            public bool HasUnsavedModifications { get; set; } = false;
            public long LastModified { get; set; } = 0;
            public DateTime? LastModifyTime { get; set; } = null;
            public DateTime? LastBackupTime { get; set; } = null;
            public string Mode { get; set; }
        }

        private static BackupState state = new BackupState();
        private static string currentFilePath = null;
        private static int receiveChangeCount = 0;
        private static int receiveSaveCount = 0;
        private static string lastDcfPropString = null;
        private static Action<string> OnStatusChanged = null;

        #endregion
    }
}
