/*
 * Sends a JSON string as a UTF-8 POST body and returns the response body decoded as UTF-8. Setting
 * Proxy to null makes the request go direct, without the system proxy, and the 20-second Timeout
 * bounds the wait. Error statuses and network failures reach the caller as WebException.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace CdrCloudPlugin
{
    /// <summary>
    /// HTTP请求工具
    /// </summary>
    public class HttpRequestUtil
    {
        /// <summary>
        /// 发送json数据到指定Url
        /// </summary>
        public static String PostJson(String url, String json)
        {
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.Timeout = 20000;
            httpWebRequest.Method = "POST";
            httpWebRequest.Proxy = null;
            httpWebRequest.ContentType = "application/json;charset=utf-8";

            byte[] bytes = Encoding.UTF8.GetBytes(json);
            using (Stream stream = httpWebRequest.GetRequestStream())
            {
                stream.Write(bytes, 0, bytes.Length);
            }

            using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }
    }
}
