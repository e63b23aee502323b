/// <summary>
/// Pairs a package name with its version, both kept as strings.
/// </summary>
internal class PackageInfo
{
    private string name;
    private string version;
}
