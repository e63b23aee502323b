/// <summary>
/// Holds a session's ID, name, token, host, creation value and data as private fields.
/// </summary>
internal partial class SessionRecord
{
    #region Private Members
    private long _id;
    private string _name;
    private string _token;
    private string _host;
    private long _created;
    private string _data;

    #endregion
}
