/*
 * Holds validator state (uint state, counter, byte buffer, timestamp, fixed block size, fixed key,
 * status) and a readonly sync object, plus nested request classes.
 */
using System.Security.Cryptography.X509Certificates;

public class LicenseValidator
{
    private uint state;

    private int counter;

    private byte[] buffer;

    private long timestamp;

    private readonly int blockSize;

    private readonly object syncRoot;

    private LicenseStatus status;

    private readonly byte[] key;

    public class WebRequestHelper
    {
        private string address;

        private string content;
    }

    /// <summary>
    /// Inherits address and content, but those fields are private to the base and cannot be reached
    /// from here.
    /// </summary>
    public class AuthorizedRequest : WebRequestHelper
    {
        private string token;
    }
}
