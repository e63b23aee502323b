/// <summary>
/// Stores a user name, password and host as private strings.
/// </summary>
internal class CredentialHolder
{
    private string userName;
    private string password;
    private string host;
}
