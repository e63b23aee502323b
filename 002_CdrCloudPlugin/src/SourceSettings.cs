/// <summary>
/// Holds title, source and target strings together with a double ratio.
/// </summary>
internal class SourceSettings
{
    private string title;
    private string source;
    private string target;
    private double ratio;
}
