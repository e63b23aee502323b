/// <summary>
/// Codes of activation process results.
/// </summary>
public enum LicenseStatus
{
    /// <summary>
    /// Failure codes start at 1; zero is kept for Ok.
    /// </summary>
    NoConnection = 1,
    BadReply = 2,
    Banned = 3,
    Corrupted = 4,
    BadCode = 5,
    AlreadyUsed = 6,
    SerialUnknown = 7,
    Expired = 8,
    NotAvailable = 9,
    /// <summary>
    /// Ok is zero, so a default-initialised status reads as success.
    /// </summary>
    Ok = 0
}
