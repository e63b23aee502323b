/// <summary>
/// Carries three private string values per instance, with no logic of its own.
/// </summary>
internal class ProfileData
{
    private string firstValue;
    private string secondValue;
    private string thirdValue;
}
