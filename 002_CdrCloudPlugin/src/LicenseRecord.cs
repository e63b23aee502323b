/*
 * Holds one license as public mutable fields: creation and expiry dates, payload bytes, version,
 * key, hardware id and status.
 */
using System;

public class LicenseRecord
{
    public DateTime Created;
    public byte[] Payload;
    public int Version;
    public string Key;
    public string Hwid;
    public DateTime Expires;
    public LicenseStatus Status;
}
