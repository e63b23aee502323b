/// <summary>
/// Holds the path of one executable to run.
/// </summary>
internal class ProcessRunner
{
    private string executablePath;
}
