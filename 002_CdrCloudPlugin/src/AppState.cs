/// <summary>
/// Groups the config store, downloader, drop-target state and plugin host, and exposes a static
/// Instance field.
/// </summary>
public class AppState
{
    private ConfigStore configStore;
    private Downloader downloader;
    private DropTargetState dropTargetState;
    private PluginHost pluginHost;
    public static readonly AppState Instance;
}
