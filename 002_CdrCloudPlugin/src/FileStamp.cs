/// <summary>
/// Pairs a file path with a nullable size, so the size can be absent.
/// </summary>
internal class FileStamp
{
    private long? size;
    private string path;
}
