using System;

/// <summary>
/// Serializable value type that stores a sign and a uint digit array, with four static readonly
/// BigNumber values.
/// </summary>
[Serializable]
internal struct BigNumber
{
    private readonly int sign;
    private readonly uint[] digits;
    private static readonly BigNumber knownValue1;
    private static readonly BigNumber knownValue2;
    private static readonly BigNumber knownValue3;
    private static readonly BigNumber knownValue4;
}
