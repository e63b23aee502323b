/*
 * A serializable value made of an int sign and a uint word array, with four static readonly
 * instances.
 */
using System;

[Serializable]
internal struct Vector3Struct
{
    private readonly int _sign;
    private readonly uint[] _bits;
    private static readonly Vector3Struct First;
    private static readonly Vector3Struct Second;
    private static readonly Vector3Struct Third;
    private static readonly Vector3Struct Fourth;
}
