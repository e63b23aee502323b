/// <summary>
/// A record with an id, a numeric value and four text fields.
/// </summary>
internal class ProfileData
{
    private long id;
    private string primaryText;
    private string secondaryText;
    private string tertiaryText;
    private long value;
    private string extraText;
}
