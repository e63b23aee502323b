/// <summary>
/// Keeps the last status, a check counter, a lock object, a seed, a working buffer, an expected
/// length, the last check time as a long and key bytes; LicenseDerived extends LicenseBase's two
/// strings with a third.
/// </summary>
public class LicenseValidator
{
    private LicenseStatus status;
    private int checkCount;
    private readonly object syncRoot;
    private uint seed;
    private byte[] buffer;
    private readonly int expectedLength;
    private long lastCheck;
    private readonly byte[] keyData;

    public class LicenseBase
    {
        private string firstValue;
        private string secondValue;
    }

    public class LicenseDerived : LicenseBase
    {
        private string extraValue;
    }
}
