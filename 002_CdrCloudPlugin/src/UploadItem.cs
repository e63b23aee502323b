/// <summary>
/// Describes one upload: name, path, url, double progress and long size.
/// </summary>
class UploadItem
{
    private string name;

    private string path;

    private string url;

    private double progress;

    private long size;
}
