using System;
using System.Linq;
using System.Threading.Tasks;
using CdrCloudPlugin.Sdk.Member.Plugin.Dto.Input;
using CdrCloudPlugin.Sdk.Member.PluginGroup.Dto.Input;
using CdrCloudPlugin.Sdk.Member.ServiceSource.Dto.Input;
using CdrCloudPlugin.Stubs;
using Xunit;

namespace CdrCloudPlugin.Tests
{
    public sealed class MemberServiceFixture : IDisposable
    {
        public MemberServiceFixture()
        {
            Service = new MemberService(new Uri(TestDirs.LocalUrl()).Port);
            Service.Start();
        }

        public MemberService Service { get; }

        public void Dispose()
        {
            Service.Dispose();
        }
    }

    public class AddOnTests : IClassFixture<MemberServiceFixture>
    {
        public AddOnTests(MemberServiceFixture fixture)
        {
            CcpApi.SERVER_URL = fixture.Service.Url;
        }

        [Fact]
        public async Task SurveyAnswerReachesTheServiceAndComesBackWithCode200()
        {
            var apiInput = new MemberProductSurveyStatusApiInputDto { sourceCode = "other", sourceName = "展会", changeTime = 1700000000000L };

            var dto = (await MemberClient.MyPutProductSurveySource(apiInput)).FromJson<MemberProductSurveyStatusDto>();

            Assert.Equal(200, dto.braderenResCode);
            Assert.Equal(1700000000000L, dto.changeTime);
        }

        [Fact]
        public void GroupIsAddedListedAndRenamed()
        {
            string name = "分组-" + Guid.NewGuid().ToString("N");
            Assert.Equal("200", MemberClient.AddCdrCloudPluginGroup(new MemberCdrCloudPluginGroupAddApiInputDto { addGroupName = name }).GetString("braderenResCode"));

            PluginCacheUtil.ClearPluginGroupListCache();
            var added = PluginCacheUtil.GetPluginGroupList(new MemberPluginGroupListApiInputDto()).list.Single(group => group.groupName == name);

            var rename = new MemberCdrCloudPluginGroupModifyApiInputDto { groupId = added.groupId, modGroupName = name + "-新" };
            Assert.Equal("200", MemberClient.UpdateCdrCloudPluginGroup(rename).GetString("braderenResCode"));

            PluginCacheUtil.ClearPluginGroupListCache();
            var listed = PluginCacheUtil.GetPluginGroupList(new MemberPluginGroupListApiInputDto()).list.Single(group => group.groupId == added.groupId);
            Assert.Equal(name + "-新", listed.groupName);
        }

        [Fact]
        public void EmptyGroupNameGetsTheFailureMessage()
        {
            string reply = MemberClient.AddCdrCloudPluginGroup(new MemberCdrCloudPluginGroupAddApiInputDto { addGroupName = "" });

            Assert.NotEqual("200", reply.GetString("braderenResCode"));
            Assert.Equal("分组名称不能为空", reply.GetString("braderenResMsg"));
        }
    }
}
