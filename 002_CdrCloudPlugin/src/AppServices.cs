/// <summary>
/// Groups the shuffle map, value list, component and license manager, exposed through the static
/// Instance field.
/// </summary>
public class AppServices
{
    private ShuffleMap shuffleMap;
    private ValueList values;
    private CC370606 component;
    private LicenseManager licenseManager;
    public static readonly AppServices Instance;
}
