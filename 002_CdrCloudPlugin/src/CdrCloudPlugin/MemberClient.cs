/*
 * Calls the member service at CcpApi.SERVER_URL, which the environment variable CCP_SERVER_URL
 * replaces when it is set. Each call sends its input as JSON and returns the reply text, shaped
 * {braderenResCode, braderenResMsg, ...}. A request that gets no reply returns a reply of the same
 * shape with code 500 and the error message, so the windows show it as they show a server's
 * refusal.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using CdrCloudPlugin.Sdk.Member.Plugin.Dto.Input;
using CdrCloudPlugin.Sdk.Member.PluginGroup.Dto.Input;
using CdrCloudPlugin.Sdk.Member.ServiceSource.Dto.Input;
using Newtonsoft.Json;

namespace CdrCloudPlugin
{
    public static class MemberClient
    {
        private static readonly HttpClient httpClient = new HttpClient();

        static MemberClient()
        {
            string serverUrl = Environment.GetEnvironmentVariable("CCP_SERVER_URL");
            if (!string.IsNullOrEmpty(serverUrl))
            {
                CcpApi.SERVER_URL = serverUrl;
            }
        }

        /// <summary>
        /// 提交获知来源
        /// </summary>
        public static Task<string> MyPutProductSurveySource(MemberProductSurveyStatusApiInputDto apiInput)
        {
            return Send(HttpMethod.Put, CcpApi.CCP_MEMBER_SOURCE_SUBMIT_URL, apiInput);
        }

        /// <summary>
        /// 查询插件分组列表
        /// </summary>
        public static string GetCdrCloudPluginGroupList(MemberPluginGroupListApiInputDto apiInput)
        {
            return Send(HttpMethod.Post, CcpApi.CCP_PLUGIN_GROUP_LIST_URL, apiInput).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 新增插件分组
        /// </summary>
        public static string AddCdrCloudPluginGroup(MemberCdrCloudPluginGroupAddApiInputDto apiInput)
        {
            return Send(HttpMethod.Post, CcpApi.CCP_PLUGIN_GROUP_ADD_URL, apiInput).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 修改插件分组
        /// </summary>
        public static string UpdateCdrCloudPluginGroup(MemberCdrCloudPluginGroupModifyApiInputDto apiInput)
        {
            return Send(HttpMethod.Post, CcpApi.CCP_PLUGIN_GROUP_MODIFY_URL, apiInput).GetAwaiter().GetResult();
        }

        private static async Task<string> Send(HttpMethod method, string path, object apiInput)
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(method, CcpApi.SERVER_URL + path)
                {
                    Content = new StringContent(JsonConvert.SerializeObject(apiInput), Encoding.UTF8, "application/json")
                };
                using (HttpResponseMessage response = await httpClient.SendAsync(request).ConfigureAwait(false))
                {
                    return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
            {
                return JsonConvert.SerializeObject(new { braderenResCode = 500, braderenResMsg = ex.Message });
            }
        }
    }
}
