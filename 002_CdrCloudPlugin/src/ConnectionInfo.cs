/// <summary>
/// Pairs a host string with a path string; defines no behavior.
/// </summary>
internal class ConnectionInfo
{
    private string host;
    private string path;
}
