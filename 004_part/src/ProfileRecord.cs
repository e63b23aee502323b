/// <summary>
/// Reference type pairing a private name string with a value string.
/// </summary>
internal class ProfileRecord
{
    private string name;
    private string value;
}
