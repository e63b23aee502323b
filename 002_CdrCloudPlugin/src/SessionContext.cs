public class SessionContext
{
    private IdentityTable identityTable;
    private SymbolTable symbolTable;
    private ItemList itemList;
    private LicenseClient licenseClient;
    /// <summary>
    /// The single shared instance, whose reference is fixed after type initialization.
    /// </summary>
    public static readonly SessionContext Instance;
}
