/// <summary>
/// One public static string that any code in the process can read or replace.
/// </summary>
internal class SharedText
{
    public static string Text;
}
