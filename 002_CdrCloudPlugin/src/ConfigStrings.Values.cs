internal partial class ConfigStrings
{
    /// <summary>
    /// Fifteen private string fields, each null until assigned, so any code that reads them must
    /// allow for null.
    /// </summary>
    private string value1;
    private string value2;
    private string value3;
    private string value4;
    private string value5;
    private string value6;
    private string value7;
    private string value8;
    private string value9;
    private string value10;
    private string value11;
    private string value12;
    private string value13;
    private string value14;
    private string value15;
}
