/*
 * Carries an update-check reply as plain settable properties, combining download and version data
 * with licensing, trial and running flags plus a list of invalid-detail records.
 */
using System.Collections.Generic;

namespace CdrCloudPlugin {
    public class CcpCheckUpdateResponse {
        public string downloadUrl { get; set; }
        public string versionInfo { get; set; }
        public List<string> installationPath { get; set; }
        public bool valid { get; set; }
        public bool isNeedUpdate { get; set; }
        public bool isRunning { get; set; }
        public bool isViolence { get; set; }
        public List<string> installFileRestPath { get; set; }
        public int trialExpireTime { get; set; }
        public bool isTrial { get; set; }
        public bool isExpired { get; set; }
        /// <summary>
        /// Separate from valid, and nothing here keeps the two flags consistent.
        /// </summary>
        public bool invalid { get; set; }
        public List<CcpPluginInvalidDetail> invalidDetails { get; set; }
    }
}
