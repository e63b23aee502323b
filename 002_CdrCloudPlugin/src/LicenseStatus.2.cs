/// <summary>
/// Each nonzero value is a distinct bit, so statuses can be OR-combined.
/// </summary>
public enum LicenseStatus : int {
    Success = 0,
    Corrupted = 1,
    Invalid = 2,
    Blacklisted = 4,
    DateExpired = 8,
    RunningTimeOver = 16,
    BadHwid = 32,
    MaxBuildExpired = 64,
}
