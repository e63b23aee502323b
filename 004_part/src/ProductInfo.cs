internal partial class ProductInfo
{
    /// <summary>
    /// The product name, stored as a plain string beside the version.
    /// </summary>
    private string name;
    private string version;
}
