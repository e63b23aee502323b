/// <summary>
/// Exposes one public static string, shared by all code in the process.
/// </summary>
class GlobalState
{
    public static string CurrentText;
}
