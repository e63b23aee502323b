/// <summary>
/// Combines a license status, a byte buffer with a position, flags and an index, a lock object and
/// read-only data.
/// </summary>
public class Container
{
    private LicenseStatus _licenseStatus;
    private readonly int _size;
    private byte[] _buffer;
    private long _position;
    private uint _flags;
    private int _index;
    private readonly object _syncRoot;
    private readonly byte[] _data;

    /// <summary>
    /// Inherits the name and value strings and adds a text string.
    /// </summary>
    public class DerivedContainer : Container.NestedContainer
    {
        private string _text;
    }

    public class NestedContainer
    {
        private string _name;
        private string _value;
    }
}
