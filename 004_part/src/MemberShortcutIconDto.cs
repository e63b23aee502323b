namespace AllaVel.CdrCloudPlugin.Sdk
{
    public class MemberShortcutIconDto
    {
    }
}
