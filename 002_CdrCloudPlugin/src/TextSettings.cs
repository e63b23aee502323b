/// <summary>
/// Holds fifteen private string fields. None of them is readonly, so any member of the class can
/// replace them after construction.
/// </summary>
internal class TextSettings
{
    private string _value1;
    private string _value2;
    private string _value3;
    private string _value4;
    private string _value5;
    private string _value6;
    private string _value7;
    private string _value8;
    private string _value9;
    private string _value10;
    private string _value11;
    private string _value12;
    private string _value13;
    private string _value14;
    private string _value15;
}
