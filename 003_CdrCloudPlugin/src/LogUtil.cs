/*
 * The installer's log: each message is appended as one timestamped line to install.log under
 * CCP_LOG_PATH. A message that cannot be written is dropped, so logging never stops the install.
 */
using System;
using System.IO;

namespace CdrCloudPlugin
{
    public class LogUtil
    {
        private static readonly object syncRoot = new object();

        public static void LogMessage(string message)
        {
            try
            {
                lock (syncRoot)
                {
                    Directory.CreateDirectory(CcpPathConstant.CCP_LOG_PATH);
                    File.AppendAllText(CcpPathConstant.CCP_LOG_PATH + "\\install.log", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
