/// <summary>
/// Outcomes of a license check: zero means Success and each failure has its own power of two.
/// </summary>
public enum LicenseCheckResult : int
{
    Invalid = 2,
    MaxBuildExpired = 64,
    Success = 0,
    RunningTimeOver = 16,
    BadHwid = 32,
    DateExpired = 8,
    Blacklisted = 4,
    Corrupted = 1,
}
