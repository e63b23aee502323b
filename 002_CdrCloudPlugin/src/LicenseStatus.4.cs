/// <summary>
/// Every failure value is a distinct power of two, so combined results such as DateExpired with
/// BadHwid give 40.
/// </summary>
public enum LicenseStatus
{
    DateExpired = 8,
    Corrupted = 1,
    Blacklisted = 4,
    MaxBuildExpired = 64,
    Success = 0,
    BadHwid = 32,
    Invalid = 2,
    RunningTimeOver = 16,
}
