/*
 * A serializable struct holding an int sign and a uint array, plus four static readonly instances
 * named for min int, one, zero and minus one.
 */
using System;

[Serializable]
struct LargeInteger
{
    private readonly int sign;

    private readonly uint[] bits;

    private static readonly LargeInteger minIntValue;

    private static readonly LargeInteger oneValue;

    private static readonly LargeInteger zeroValue;

    private static readonly LargeInteger minusOneValue;
}
