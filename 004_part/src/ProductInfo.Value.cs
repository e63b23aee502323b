internal partial class ProductInfo
{
    /// <summary>
    /// Pairs a name string with a value string in this part of the class.
    /// </summary>
    private string _name;
    private string _value;
}
