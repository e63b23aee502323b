/*
 * Declares licensing data: a license record with build, hardware id, payload, owner, issue and
 * expiry times, and a status. It also declares a cipher state with a lock object, buffer and key,
 * an id mapper backed by a bit buffer, and a container exposed through a static Instance field.
 * The last part is a cdecl native callback type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public partial class LicenseInfo
{
    public int Build;
    public string Hwid;
    public byte[] Payload;
    public string Owner;
    public DateTime IssuedAt;
    public DateTime ExpiresAt;
    public LicenseStatus2 Result;
}

/// <summary>
/// Every nonzero value is a distinct power of two from 1 to 64, so statuses can be combined with |
/// and tested with &amp;. Success, at 0, has no bits set.
/// </summary>
public enum LicenseStatus2
{
    Success = 0,
    Corrupted = 1,
    Invalid = 2,
    Blacklisted = 4,
    DateExpired = 8,
    RunningTimeOver = 16,
    BadHwid = 32,
    MaxBuildExpired = 64,
}

public class CipherState
{
    private int _position;
    private readonly object _syncRoot;
    private byte[] _buffer;
    private readonly int _blockSize;
    private long _counter;
    private LicenseStatus2 _status;
    private uint _state;
    private readonly byte[] _key;

    public class ExtendedRecord : CipherState.RecordBase
    {
        private string _extra;
    }

    public class RecordBase
    {
        private string _name;
        private string _value;
    }
}

public class IdMapper
{
    private readonly uint _seed;
    private readonly Dictionary<uint, uint> _map;
    private readonly BitBuffer _bits;
}

public class BitBuffer
{
    private readonly uint[] _words;

    /// <summary>
    /// Low covers bytes 0 to 3 of Combined and High covers bytes 4 to 7. On a little-endian
    /// machine, Combined 0x0000000100000002 reads as Low 2 and High 1.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    private struct Overlay
    {
        [FieldOffset(0)]
        public ulong Combined;

        [FieldOffset(0)]
        public uint Low;

        [FieldOffset(4)]
        public uint High;
    }
}

public class ServiceContainer
{
    private ProfileIndex _profileIndex;
    private IdMapper _idMapper;
    private CipherState _cipherState;
    private IdentifierPool _identifierPool;
    public static readonly ServiceContainer Instance;
}

public static class NativeBridge
{
    /// <summary>
    /// If this delegate is handed to native code as a function pointer, the static field keeps it
    /// reachable so the garbage collector cannot reclaim it.
    /// </summary>
    private static NativeBridge.ProcessCallback _callback;

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void ProcessCallback(int code, int[] values);
}
