using System;
using System.Text;

namespace CdrCloudPlugin
{
    /// <summary>
    /// Base64 工具
    /// </summary>
    public class Base64Util
    {
        public static string Base64Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
    }
}
