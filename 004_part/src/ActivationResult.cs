/// <summary>
/// Integer outcome codes for an activation attempt, with zero meaning Ok.
/// </summary>
public enum ActivationResult : int
{
    NoConnection = 1,
    BadCode = 5,
    AlreadyUsed = 6,
    NotAvailable = 9,
    Ok = 0,
    BadReply = 2,
    SerialUnknown = 7,
    Expired = 8,
    Corrupted = 4,
    Banned = 3,
}
