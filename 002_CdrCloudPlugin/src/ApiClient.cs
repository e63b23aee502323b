/// <summary>
/// Holds a base URL and an API key for requests.
/// </summary>
internal class ApiClient
{
    private string baseUrl;
    private string apiKey;
}
