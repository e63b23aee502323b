namespace AllaVel.CdrCloudPlugin.Sdk
{
    public class MemberCustomerDto
    {
    }
}
