/// <summary>
/// Bundles a symbol map, module registry, validator and checksum table; the static Default instance
/// is shared process-wide.
/// </summary>
public class LicenseGuard
{
    private SymbolMap symbolMap;
    private ModuleRegistry moduleRegistry;
    private LicenseValidator validator;
    private ChecksumTable checksumTable;

    public static readonly LicenseGuard Default;
}
