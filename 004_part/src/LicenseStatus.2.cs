/// <summary>
/// Success is 0; each other status is a distinct bit from 1 to 64.
/// </summary>
public enum LicenseStatus : int
{
    Success = 0,
    DateExpired = 8,
    Invalid = 2,
    Blacklisted = 4,
    MaxBuildExpired = 64,
    BadHwid = 32,
    RunningTimeOver = 16,
    Corrupted = 1,
}
