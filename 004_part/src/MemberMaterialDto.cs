namespace AllaVel.CdrCloudPlugin.Sdk
{
    public class MemberMaterialDto
    {
    }
}
