internal partial class SessionRecord
{
    /// <summary>
    /// Gives the partial SessionRecord a long id plus a key and value string pair.
    /// </summary>
    private long id;
    private string key;
    private string value;
}
