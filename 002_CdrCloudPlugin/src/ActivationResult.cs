/// <summary>
/// Activation outcome codes: Ok is zero and the failure codes run from one to nine.
/// </summary>
public enum ActivationResult : int
{
    NoConnection = 1,
    BadReply = 2,
    Corrupted = 4,
    NotAvailable = 9,
    Ok = 0,
    Expired = 8,
    BadCode = 5,
    Banned = 3,
    AlreadyUsed = 6,
    SerialUnknown = 7,
}
