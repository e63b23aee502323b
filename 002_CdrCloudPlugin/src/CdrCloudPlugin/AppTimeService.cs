namespace CdrCloudPlugin
{
    public class AppTimeService
    {
    }
}
