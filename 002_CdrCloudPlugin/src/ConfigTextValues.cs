/// <summary>
/// Groups fifteen private strings, named only by their position from first to fifteenth, in one
/// reference type; each starts as null in a new instance until something assigns it.
/// </summary>
internal class ConfigTextValues
{
    private string firstValue;
    private string secondValue;
    private string thirdValue;
    private string fourthValue;
    private string fifthValue;
    private string sixthValue;
    private string seventhValue;
    private string eighthValue;
    private string ninthValue;
    private string tenthValue;
    private string eleventhValue;
    private string twelfthValue;
    private string thirteenthValue;
    private string fourteenthValue;
    private string fifteenthValue;
}
