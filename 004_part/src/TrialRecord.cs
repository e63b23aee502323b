/// <summary>
/// Pairs a 64-bit start value with a text field.
/// </summary>
internal class TrialRecord
{
    private long started;
    private string text;
}
