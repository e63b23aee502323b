/// <summary>
/// Holds two private strings, first and second, in each instance.
/// </summary>
class TextPair
{
    private string first;

    private string second;
}
