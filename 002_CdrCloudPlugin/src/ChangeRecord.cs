/// <summary>
/// Holds an optional revision number, null when unset, with a note.
/// </summary>
internal class ChangeRecord
{
    private long? revision;
    private string note;
}
