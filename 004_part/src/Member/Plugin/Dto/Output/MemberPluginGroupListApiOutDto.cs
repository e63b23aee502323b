using System.Collections.Generic;

namespace CdrCloudPlugin.Sdk.Member.Plugin.Dto.Output
{
    public class MemberPluginGroupListApiOutDto
    {
        public List<MemberPluginGroupListApiOutListDto> list { get; set; }
    }
}
