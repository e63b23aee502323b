internal class ConfigConstants
{
    /// <summary>
    /// This public static field is writable, so readers see the latest assignment made anywhere.
    /// </summary>
    public static string defaultLabel;
}
