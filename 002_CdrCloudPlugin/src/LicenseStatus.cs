/// <summary>
/// Success is zero and every other member is a distinct power of two.
/// </summary>
public enum LicenseStatus : int
{
    Success = 0,
    MaxBuildExpired = 64,
    BadHwid = 32,
    Invalid = 2,
    Blacklisted = 4,
    Corrupted = 1,
    DateExpired = 8,
    RunningTimeOver = 16,
}
