/*
 * Groups string holders of three kinds. LinkTextStore and UserTextStore keep three and two strings
 * for each instance. DefaultNameHolder keeps one static readonly string, which only a static
 * initializer or static constructor can set. MessageTextStore keeps thirteen static strings and an
 * NLog logger, all shared by every use of the class.
 */
using NLog;

internal class LinkTextStore
{
    private string _first;
    private string _second;
    private string _third;
}

internal class DefaultNameHolder
{
    private static readonly string _defaultName;
}

internal class MessageTextStore
{
    private static readonly Logger Logger;
    /// <summary>
    /// These texts are static and not readonly, so a change made anywhere applies to every later
    /// use of the class.
    /// </summary>
    private static string _text1;
    private static string _text2;
    private static string _text3;
    private static string _text4;
    private static string _text5;
    private static string _text6;
    private static string _text7;
    private static string _text8;
    private static string _text9;
    private static string _text10;
    private static string _text11;
    private static string _text12;
    private static string _text13;
}

internal class UserTextStore
{
    private string _first;
    private string _second;
}
