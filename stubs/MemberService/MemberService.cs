/*
 * Stand-in for the maker's member service, which cannot be had here. It answers the add-on's
 * survey and plugin-group calls over HTTP on 127.0.0.1, keeps groups and survey answers in memory
 * and replies in the service's shape {braderenResCode, braderenResMsg, ...}: 200 on success, 400
 * for a request with a missing value and 404 for an unknown group or path.
 *
 * Start: MemberService.exe [port]   (default 8080), then point the add-on at it with
 * CCP_SERVER_URL=http://127.0.0.1:8080
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CdrCloudPlugin.Stubs
{
    public class MemberService : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<JObject> groups = new List<JObject>();
        private readonly List<JObject> surveyAnswers = new List<JObject>();
        private int nextGroupId = 1;

        public MemberService(int port)
        {
            Url = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Url + "/");
        }

        public string Url { get; }

        public static void Main(string[] args)
        {
            using (MemberService service = new MemberService(args.Length > 0 ? int.Parse(args[0]) : 8080))
            {
                service.Start();
                Console.WriteLine("Member service stand-in listening on " + service.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                JObject request = string.IsNullOrEmpty(body) ? new JObject() : JObject.Parse(body);
                JObject reply;
                lock (groups)
                {
                    reply = Answer(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath, request);
                }
                byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
                context.Response.ContentType = "application/json;charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private JObject Answer(string route, JObject request)
        {
            switch (route)
            {
                case "PUT /api/public/MemberCcpSurvey/submitSourceSurvey":
                    return SubmitSourceSurvey(request);
                case "POST /api/public/CdrCloudPluginGroup/getPluginGroupList":
                    return Reply(200, "success", new JProperty("list", new JArray(groups)));
                case "POST /api/public/CdrCloudPluginGroup/addPluginGroup":
                    return AddGroup(request);
                case "POST /api/public/CdrCloudPluginGroup/modifyPluginGroup":
                    return ModifyGroup(request);
                default:
                    return Reply(404, "未知接口：" + route);
            }
        }

        private JObject SubmitSourceSurvey(JObject request)
        {
            string sourceCode = (string)request["sourceCode"];
            if (string.IsNullOrWhiteSpace(sourceCode))
            {
                return Reply(400, "获知来源不能为空");
            }
            if (sourceCode == "other" && string.IsNullOrWhiteSpace((string)request["sourceName"]))
            {
                return Reply(400, "请填写其它渠道来源");
            }
            surveyAnswers.Add(request);
            return Reply(200, "success", new JProperty("sourceCode", sourceCode), new JProperty("changeTime", request["changeTime"]));
        }

        private JObject AddGroup(JObject request)
        {
            string groupName = (string)request["addGroupName"];
            if (string.IsNullOrWhiteSpace(groupName))
            {
                return Reply(400, "分组名称不能为空");
            }
            if (groups.Any(group => (string)group["groupName"] == groupName))
            {
                return Reply(400, "分组名称已存在");
            }
            JObject added = new JObject(new JProperty("groupId", (nextGroupId++).ToString()), new JProperty("groupName", groupName));
            groups.Add(added);
            return Reply(200, "success", new JProperty("groupId", added["groupId"]));
        }

        private JObject ModifyGroup(JObject request)
        {
            string groupName = (string)request["modGroupName"];
            if (string.IsNullOrWhiteSpace(groupName))
            {
                return Reply(400, "分组名称不能为空");
            }
            JObject group = groups.FirstOrDefault(item => (string)item["groupId"] == (string)request["groupId"]);
            if (group == null)
            {
                return Reply(404, "分组不存在");
            }
            group["groupName"] = groupName;
            return Reply(200, "success");
        }

        private static JObject Reply(int code, string message, params JProperty[] extra)
        {
            JObject reply = new JObject(new JProperty("braderenResCode", code), new JProperty("braderenResMsg", message));
            foreach (JProperty property in extra)
            {
                reply.Add(property);
            }
            return reply;
        }
    }
}
