/// <summary>
/// Declares fourteen static string fields and a logger; none has an initializer, so each reads null
/// until assigned, and every caller must allow for null.
/// </summary>
internal class StringCache
{
    private static readonly NLog.Logger logger;
    private static string cachedValue1;
    private static string cachedValue2;
    private static string cachedValue3;
    private static string cachedValue4;
    private static string cachedValue5;
    private static string cachedValue6;
    private static string cachedValue7;
    private static string cachedValue8;
    private static string cachedValue9;
    private static string cachedValue10;
    private static string cachedValue11;
    private static string cachedValue12;
    private static string cachedValue13;
    private static string cachedValue14;
}
