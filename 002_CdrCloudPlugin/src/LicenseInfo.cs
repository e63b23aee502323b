/*
 * A partial class of public fields: issue and expiry dates, serial number, signature bytes, count,
 * machine id and status.
 */
using System;

public partial class LicenseInfo
{
    public DateTime IssueDate;

    public string SerialNumber;

    public byte[] Signature;

    public DateTime ExpiryDate;

    public int Count;

    public string MachineId;

    public LicenseStatus Status;
}
