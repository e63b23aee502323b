/*
 * Runs a command by writing it to a temporary batch file and starting that file, then blocks the
 * calling thread until it finishes. The finally block deletes the batch file whether or not it
 * ran.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace CdrCloudPlugin
{
    /// <summary>
    /// 操作系统CMD工具
    /// </summary>
    public class WindowsCmdUtil
    {
        /// <summary>
        /// 执行cmd命令
        /// </summary>
        /// <param name="cmd"></param>
        public static void RunCmd(string cmd)
        {
            string tempFile = Path.GetTempFileName();
            try
            {
                if (!tempFile.EndsWith(".bat"))
                {
                    // Path.GetTempFileName returns a .tmp name such as tmp1A2B.tmp, which becomes
                    // tmp1A2B.bat here.
                    File.Delete(tempFile);
                    tempFile = tempFile.Substring(0, tempFile.LastIndexOf("."));
                    tempFile += ".bat";
                }

                string batTxt = "";
                if (!cmd.Contains("chcp"))
                {
                    // chcp 65001 switches the console code page to UTF-8, the encoding
                    // File.WriteAllText uses by default. A command that already contains chcp is
                    // written without it.
                    batTxt += "chcp 65001" + "\r\n";
                }
                batTxt += cmd;
                File.WriteAllText(tempFile, batTxt);

                //程序准备区  
                using Process process = new Process();
                FileInfo tempFileInfo = new FileInfo(tempFile);
                process.StartInfo.WorkingDirectory = tempFileInfo.Directory.FullName;
                process.StartInfo.FileName = tempFile;
                process.StartInfo.CreateNoWindow = true;
                //启动程序  
                process.Start();
                //阻塞等待程序执行完
                process.WaitForExit();
            }
            finally
            {
                try
                {
                    if (File.Exists(tempFile))
                    {
                        File.Delete(tempFile);
                    }
                }
                catch
                {
                }
            }

        }

    }
}
