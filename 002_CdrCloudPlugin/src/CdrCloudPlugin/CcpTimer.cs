/*
 * Shared dispatcher timers, one per recurring job. A DispatcherTimer raises Tick on the dispatcher
 * of the thread that created it, so timers created on the UI thread run their handlers there.
 */
using System.Windows.Threading;

namespace CdrCloudPlugin;

public class CcpTimer
{
    public static DispatcherTimer initTimer;
    public static DispatcherTimer iconRefreshTimer;
    public static DispatcherTimer gatewayCheckTimer;
    public static DispatcherTimer selfCheckTimer;
    public static DispatcherTimer actionLogSyncTimer;
    public static DispatcherTimer globalSyncTimer;
    public static DispatcherTimer checkUpdateTimer;
    public static DispatcherTimer machineCheckTimer;
    public static DispatcherTimer closeWindowTimer;
}
