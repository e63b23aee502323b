/// <summary>
/// Groups a long id with a string key and a text string.
/// </summary>
internal class TextRecord
{
    private long _id;
    private string _key;
    private string _text;
}
