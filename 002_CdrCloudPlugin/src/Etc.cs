/*
 * Declares plain data holders: a portfolio of member records between two doubles, a long start-end
 * range, a setting, and a marker with an optional id. Also declares two uint-backed enums.
 */
using System.Collections.Generic;

internal class Portfolio
{
    private double _firstValue;
    private List<MemberRecord> _members;
    private double _secondValue;
}

internal class Range
{
    private long _start;
    private long _end;
}

internal class Setting
{
    private string _value;
}

internal class Marker
{
    private long? _id;
    private string _label;
}

public enum Priority : uint
{
    None = 0u,
    Minimal = 1u,
    Low = 2u,
    Lower = 3u,
    Medium = 4u,
    High = 5u,
    Highest = 6u,
}

/// <summary>
/// The values 16, 48 and 64 each have several names, so Enum.ToString on such a value may return
/// any one of them.
/// </summary>
public enum ResourceLevel : uint
{
    Level0 = 0u,
    Level16 = 16u,
    Level16Alt = 16u,
    Level16Extra = 16u,
    Level32 = 32u,
    Level48 = 48u,
    Level48Alt = 48u,
    Level64 = 64u,
    Level64Alt = 64u,
    Level128 = 128u,
}
