/// <summary>
/// Integer result codes, one for each value from 0 to 9, with Ok as 0.
/// </summary>
public enum ConnectionResult : int
{
    SerialUnknown = 7,
    Ok = 0,
    NoConnection = 1,
    NotAvailable = 9,
    AlreadyUsed = 6,
    Corrupted = 4,
    BadCode = 5,
    Expired = 8,
    BadReply = 2,
    Banned = 3,
}
