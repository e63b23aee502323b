/// <summary>
/// One named, categorized value with its unit and a long timestamp.
/// </summary>
internal class MeasurementRecord
{
    private string name;
    private string category;
    private string unit;
    private double value;
    private long timestamp;
}
