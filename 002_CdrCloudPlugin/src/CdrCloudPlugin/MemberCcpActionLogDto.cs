/*
 * Action log record for an app key and version. It holds user identifiers, device OS details,
 * hardware barcodes and CPU ID, the MAC address, virtual-machine indicators and touch counts, and
 * a start timestamp.
 */
using AllaVel.CdrCloudPlugin.Sdk;

namespace CdrCloudPlugin
{
    public class MemberCcpActionLogDto
    {
        private long id;
        private string title;
        private string ccpAppKey;
        private string ccpAppVersion;
        private long userBId;
        /// <summary>
        /// Nullable, unlike userBId, so a missing value stays null instead of defaulting to 0.
        /// </summary>
        private long? userCid;
        private string userBidOrKey;
        private string userCaccount;
        private string deviceId;
        private string deviceOs;
        private string deviceOsVersion;
        private bool deviceIsVm;
        private string deviceCpuId;
        private string deviceDiskBarcode;
        private string deviceBoardBarcode;
        private string deviceMacAddress;
        private string deviceBiosBarcode;
        private int deviceVmTouchCount;
        private int deviceParallelsTouchCount;
        private long startTimestamp;
    }
}
