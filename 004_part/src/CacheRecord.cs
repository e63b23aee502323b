/*
 * A plain data record that holds a cached payload with its key, content type, timestamps, version
 * and metadata.
 */
using System;

public class CacheRecord
{
    public string Key;
    public byte[] Payload;
    public string ContentType;
    public DateTime Created;
    public DateTime Expires;
    public int Version;
    public EntryMetadata Metadata;
}
