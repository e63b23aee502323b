/// <summary>
/// Holds a numeric id paired with a name and a string value.
/// </summary>
internal class ConfigRecord
{
    private long id;
    private string name;
    private string value;
}
