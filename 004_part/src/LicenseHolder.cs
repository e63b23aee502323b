/// <summary>
/// Exposes a static Instance that groups the value map, license data, step table and name index.
/// </summary>
public class LicenseHolder
{
    private ValueMap valueMap;
    private LicenseData licenseData;
    private StepTable stepTable;
    private NameIndex nameIndex;

    public static readonly LicenseHolder Instance;
}
