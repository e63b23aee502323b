internal class LabelTexts
{
    /// <summary>
    /// These are instance fields, so each object holds its own set of texts.
    /// </summary>
    private string text1;
    private string text2;
    private string text3;
    private string text4;
    private string text5;
    private string text6;
    private string text7;
    private string text8;
    private string text9;
    private string text10;
    private string text11;
    private string text12;
    private string text13;
    private string text14;
    private string text15;
}
