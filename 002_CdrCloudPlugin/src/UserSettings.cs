/// <summary>
/// Carries two private setting strings per instance, with no logic of its own.
/// </summary>
internal class UserSettings
{
    private string firstSetting;
    private string secondSetting;
}
