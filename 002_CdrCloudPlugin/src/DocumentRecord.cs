/*
 * Public fields describe one document: version, title, timestamps, description, bytes, license
 * status.
 */
using System;

public class DocumentRecord
{
    public int Version;
    public string Title;
    public DateTime CreatedAt;
    public string Description;
    public DateTime ModifiedAt;
    public byte[] Payload;
    public LicenseStatus Metadata;
}
