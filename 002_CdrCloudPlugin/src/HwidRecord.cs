/// <summary>
/// Holds an identifier, a hardware ID string and its signature.
/// </summary>
internal class HwidRecord {
    public HwidRecord() {
    }

    public string Id { get; set; }
    public string Hwid { get; set; }
    public string Signature { get; set; }
}
