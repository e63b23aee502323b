public enum ValidationResult
{
    /// <summary>
    /// Failure codes are distinct powers of two, and only Success is zero.
    /// </summary>
    Blacklisted = 4,
    DateExpired = 8,
    Success = 0,
    RunningTimeOver = 16,
    Corrupted = 1,
    BadHwid = 32,
    Invalid = 2,
    MaxBuildExpired = 64,
}
