/*
 * Defines an attribute carrying one byte of flags; it may be placed once on a type, method or
 * delegate and is not inherited.
 */
using System;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
internal sealed class CustomMarkerAttribute : Attribute
{
    public readonly byte Flags;
}
