/// <summary>
/// Ok = 0 is the default value. Codes run from 0 to 9, and changing one alters how a stored int
/// maps back.
/// </summary>
public enum ActivationResult : int
{
    BadReply = 2,
    NoConnection = 1,
    AlreadyUsed = 6,
    Corrupted = 4,
    Ok = 0,
    BadCode = 5,
    NotAvailable = 9,
    Banned = 3,
    Expired = 8,
    SerialUnknown = 7,
}
