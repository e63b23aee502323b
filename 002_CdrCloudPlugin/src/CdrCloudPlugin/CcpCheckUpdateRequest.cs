/*
 * Shapes the check-update exchange. The request sends the machine code, the country, a request
 * timestamp and each local plugin's id and version. The response returns membership and country
 * check results, change flags for plugin, category and list data, details of invalid plugins and
 * items for the loading dialog.
 */
using System.Collections.Generic;

namespace CdrCloudPlugin;

public class CcpCheckUpdateRequest
{
    public string machineCode { get; set; }
    public string country { get; set; }
    public long requestTimestamp { get; set; }
    public List<CcpLocalPluginSnapshot> localPluginList { get; set; }
}

public class CcpCheckUpdateV3Response
{
    public string country { get; set; }
    public string membershipExpireTime { get; set; }
    public List<string> importantNotices { get; set; }
    public bool preCheckResult { get; set; }
    public bool countryCheckPassed { get; set; }
    public bool hasMembership { get; set; }
    public bool dataNotExists { get; set; }
    public List<string> dataNotExistsList { get; set; }
    public int dataStatus { get; set; }
    public bool isPluginDataChanged { get; set; }
    public bool isPluginImportantDataChanged { get; set; }
    public bool isCategoryDataChanged { get; set; }
    public bool isPluginListChanged { get; set; }
    public List<CcpPluginInvalidDetail> invalidDetailList { get; set; }
    public List<CcpDynamicItemVo> loadingDialogDynamicItemList { get; set; }
}
