/*
 * Request body for mark-read calls; it carries only an offline flag.
 */
namespace CdrCloudPlugin;

public class CcpCommonMarkReadRequest
{
    public bool isOffline { get; set; }
}
