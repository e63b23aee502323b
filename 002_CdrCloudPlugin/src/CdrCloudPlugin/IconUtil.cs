/*
 * Wraps gdi32 DeleteObject, which frees GDI handles such as bitmaps that the garbage collector
 * does not release.
 */
using System;
using System.Runtime.InteropServices;

namespace CdrCloudPlugin
{
    public class IconUtil
    {
        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);
    }
}
