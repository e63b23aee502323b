namespace AllaVel.CdrCloudPlugin.Sdk
{
    public class ToolbarStageSettings
    {
    }
}
