/*
 * Opens a web address or local file through a chain of fallbacks. The shell's default handler is
 * tried first, then the first browser found at a fixed list of install paths, with the target as
 * its argument, then explorer.exe. Each stage reports only whether Process.Start succeeded, so a
 * program that starts but cannot show the page is not noticed. Rejected input and final failures
 * appear in a message box instead of being thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace CdrCloudPlugin
{
    /**
     * 解决网页 404 的问题
     */
    public class HttpUrlUtil
    {
        /// <summary>
        /// Expanded once, when the class is first used. Environment.ExpandEnvironmentVariables
        /// leaves an unknown variable as literal text, so that entry fails File.Exists and is
        /// skipped.
        /// </summary>
        private static readonly string[] BrowserPaths = new string[]
        {
            Environment.ExpandEnvironmentVariables("%ProgramFiles%\\Google\\Chrome\\Application\\chrome.exe"),
            Environment.ExpandEnvironmentVariables("%ProgramFiles(x86)%\\Google\\Chrome\\Application\\chrome.exe"),
            Environment.ExpandEnvironmentVariables("%ProgramFiles(x86)%\\Microsoft\\Edge\\Application\\msedge.exe"),
            Environment.ExpandEnvironmentVariables("%ProgramFiles%\\Mozilla Firefox\\firefox.exe"),
            Environment.ExpandEnvironmentVariables("%ProgramFiles%\\Internet Explorer\\iexplore.exe")
        };

        public static void OpenUrl(string target)
        {
            if (string.IsNullOrWhiteSpace(target))
            {
                ShowError("打开目标不能为空");
                return;
            }

            // 本地文件存在性检查
            if (IsLocalPath(target) && !File.Exists(target))
            {
                ShowError($"文件不存在: {target}");
                return;
            }

            if (TryOpenWithDefaultProgram(target)) return;

            if (TryOpenWithKnownBrowsers(target)) return;

            TryUltimateFallback(target);
        }

        private static bool TryOpenWithDefaultProgram(string target)
        {
            try
            {
                // UseShellExecute true lets the shell choose the program associated with the file
                // type or URL scheme.
                Process.Start(new ProcessStartInfo
                {
                    FileName = target,
                    UseShellExecute = true,
                    Verb = "open"
                });
                return true;
            }
            catch (Exception ex) when (IsNoAssociationError(ex))
            {
                return false; // 需要继续回退
            }
            catch (Exception)
            {
                return false; // 需要继续回退
            }
        }

        private static bool TryOpenWithKnownBrowsers(string target)
        {
            foreach (var browserPath in BrowserPaths)
            {
                if (!File.Exists(browserPath)) continue;

                try
                {
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = browserPath,
                        Arguments = "\"" + target + "\"",
                        UseShellExecute = false
                    });
                    return true;
                }
                catch (Exception)
                {
                    // 浏览器打开失败，继续尝试下一个浏览器
                    continue;
                }
            }
            return false;
        }

        /// <summary>
        /// The last stage, and the only one whose failure is shown to the user.
        /// </summary>
        private static void TryUltimateFallback(string target)
        {
            try
            {
                Process.Start(new ProcessStartInfo
                {
                    FileName = "explorer.exe",
                    Arguments = "\"" + target + "\"",
                    UseShellExecute = false
                });
            }
            catch (Exception ex)
            {
                ShowError($"无法打开目标\n{ex.Message}\n请确认已安装浏览器");
            }
        }

        // 判断是否为本地路径
        private static bool IsLocalPath(string path)
        {
            return !path.StartsWith("http", StringComparison.OrdinalIgnoreCase)
                && Path.IsPathRooted(path);
        }

        // 检查是否为无默认程序错误
        private static bool IsNoAssociationError(Exception ex)
        {
            System.ComponentModel.Win32Exception win32Exception = ex as System.ComponentModel.Win32Exception;
            return win32Exception != null && win32Exception.NativeErrorCode == 1155;
        }

        private static void ShowError(string message)
        {
            MessageBox.Show($"打开页面出错: {message}");
        }
    }
}
