/*
 * Holds per-connection HTTP state: the TCP client, the owning server, input and output streams,
 * the request method, URL and protocol strings, and a header table.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using AllaVel.CdrCloudPlugin.Sdk;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CdrCloudPlugin
{
    public class HttpProcessor
    {
        public TcpClient socket;
        public HttpServer srv;

        private Stream inputStream;
        public StreamWriter outputStream;

        public String http_method;
        public String http_url;
        public String http_protocol_versionstring;
        public Hashtable httpHeaders;

        /// <summary>
        /// Static, so one value applies to every processor; if never assigned, it stays 0.
        /// </summary>
        private static int MAX_POST_SIZE;

        /// <summary>
        /// A fixed 4096 used as a buffer size.
        /// </summary>
        private const int BUF_SIZE = 4096;
    }
}
