internal class TextBundle
{
    /// <summary>
    /// Any of the three strings may be null until it is assigned.
    /// </summary>
    private string first;
    private string second;
    private string third;
}
