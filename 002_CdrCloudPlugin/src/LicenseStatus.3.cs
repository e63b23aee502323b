/// <summary>
/// Lists license check outcomes as integer codes: Ok is zero, and nine other outcomes take the
/// codes one through nine.
/// </summary>
public enum LicenseStatus : int
{
    Expired = 8,
    NotAvailable = 9,
    NoConnection = 1,
    Ok = 0,
    BadReply = 2,
    Banned = 3,
    Corrupted = 4,
    BadCode = 5,
    AlreadyUsed = 6,
    SerialUnknown = 7,
}
