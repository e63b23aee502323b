/// <summary>
/// Holds one BoundedList, BitIndex, HashMapHolder and CertificateValidator each, plus a static
/// read-only Default.
/// </summary>
public class ServiceHost
{
    private BoundedList list;
    private BitIndex index;
    private HashMapHolder map;
    private CertificateValidator validator;
    public static readonly ServiceHost Default;
}
