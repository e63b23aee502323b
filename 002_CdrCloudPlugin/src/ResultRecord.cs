/*
 * A mutable result record that pairs a title, a start and end time, a code, raw bytes and a
 * message with an expiration status.
 */
using System;

public class ResultRecord
{
    public string Title;
    public DateTime StartTime;
    public DateTime EndTime;
    public int Code;
    public byte[] Payload;
    public string Message;
    public ExpirationStatus Status;
}
