/// <summary>
/// Groups a page table, feature set, validator and uint sequence behind one static readonly
/// Instance.
/// </summary>
public class LicenseContext
{
    private PageTable pageTable;

    private FeatureSet featureSet;

    private LicenseValidator validator;

    private UIntSequence sequence;

    public static readonly LicenseContext Instance;
}
