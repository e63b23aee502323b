/*
 * Abstract HTTP server over a TcpListener with a port and an active flag; subclasses supply GET
 * and POST handling.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using NLog;

namespace CdrCloudPlugin
{
    public abstract class HttpServer
    {
        /// <summary>
        /// The Win32 HANDLE_FLAG_INHERIT bit, which SetHandleInformation takes to control whether
        /// child processes inherit a handle.
        /// </summary>
        private const uint HANDLE_FLAG_INHERIT = 0x00000001;

        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private TcpListener listener;
        protected int port;
        bool is_active = true;

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error report the cause when the call returns
        /// false.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool SetHandleInformation(IntPtr hObject, uint dwMask, uint dwFlags);

        public abstract void handleGETRequest(HttpProcessor p);
        /// <summary>
        /// POST handlers also get a StreamReader over the input data.
        /// </summary>
        public abstract void handlePOSTRequest(HttpProcessor p, StreamReader inputData);
    }
}
