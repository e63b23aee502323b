namespace AllaVel.CdrCloudPlugin.Sdk
{
    public class MemberCdrCloudPluginOrderResponse
    {
    }
}
