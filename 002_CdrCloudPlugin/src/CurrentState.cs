/// <summary>
/// Wraps one private string value, held separately by each instance.
/// </summary>
internal class CurrentState
{
    private string value;
}
