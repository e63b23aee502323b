/// <summary>
/// Each nonzero value is a distinct bit, so failures can be combined with OR, e.g. Corrupted |
/// BadHwid = 1 | 32 = 33.
/// </summary>
public enum ExpirationStatus : int
{
    Success = 0,
    Corrupted = 1,
    Invalid = 2,
    Blacklisted = 4,
    DateExpired = 8,
    RunningTimeOver = 16,
    BadHwid = 32,
    MaxBuildExpired = 64,
}
