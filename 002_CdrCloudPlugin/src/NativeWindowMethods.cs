using System;
using System.Runtime.InteropServices;
using System.Text;

internal class NativeWindowMethods
{
    private static readonly NLog.Logger logger;

    [DllImport("user32.dll", EntryPoint = "IsWindow")]
    private static extern bool IsWindow(IntPtr hWnd);

    /// <summary>
    /// maxCount includes the terminating null, and the StringBuilder needs at least that capacity.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetWindowText", CharSet = CharSet.Auto)]
    private static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount);
}
