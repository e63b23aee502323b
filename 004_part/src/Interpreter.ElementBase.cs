/*
 * Wraps numbers, enums and native-size pointers as evaluation-stack values. The pointer and enum
 * wrappers keep the original object together with an inner IntBox or LongBox chosen by
 * IntPtr.Size, and pass most numeric conversions to that inner box. Their constructors and
 * SetObject rebuild both fields together, so the two never disagree. The static helpers on the
 * pointer classes call a 32-bit IntBox routine or a 64-bit LongBox routine depending on pointer
 * width. The byte and short narrowing helpers truncate a value into a fresh IntBox and record in
 * its int flags whether the value fit.
 */
using System;

public partial class Interpreter {
    private sealed partial class ByteValue : StackValue {
        /// <summary>
        /// Returns a new IntBox holding the low byte, with flag 1 set when the source did not fit.
        /// The limit is 255 when bit 8 of the source's int value is set, otherwise 127. For
        /// example, raw 200 gives flag 1 with that bit clear and flag 0 with it set.
        /// </summary>
        public static StackValue Narrow(StackValue value) {
            ulong raw = value.ToUInt64();
            int flags = 0;
            if ((value.GetIntValue() & 8) != 0) {
                if (raw > 255) {
                    flags |= 1;
                }
            } else if (raw > 127) {
                flags |= 1;
            }
            // (byte)raw keeps only the low eight bits, so 300 becomes 44. The parameter is
            // reassigned, so the caller's original object is left unchanged.
            value = new IntBox((byte)raw);
            value.SetIntValue(flags);
            return value;
        }
        /// <summary>
        /// Convert.ToByte throws OverflowException for numbers outside 0 to 255 and returns 0 for
        /// null.
        /// </summary>
        public override void SetObject(object value) {
            byteValue = Convert.ToByte(value);
        }
        public override ushort ToUInt16() {
            return byteValue;
        }
        public ByteValue(byte value) {
            byteValue = value;
        }
    }

    /// <summary>
    /// Holds a count, an offset and a flag that are exposed only through getters, so callers cannot
    /// change an entry.
    /// </summary>
    private sealed class HandlerEntry {
        private int count;
        private int offset;
        private byte flag;
        public byte GetFlag() {
            return flag;
        }
        public int GetOffset() {
            return offset;
        }
        public int GetCount() {
            return count;
        }
    }

    private sealed class PointerValue : NumericValue {
        /// <summary>
        /// innerValue is the IntBox or LongBox form of handle; it is rebuilt whenever handle is
        /// set.
        /// </summary>
        private StackValue innerValue;
        private nint handle;
        public override object GetObject() {
            return handle;
        }
        /// <summary>
        /// Every static helper in this class returns the result of an IntBox routine when pointers
        /// are 4 bytes and of a LongBox routine otherwise. The routine each helper calls is fixed
        /// below; for example, Add calls the Multiply routines.
        /// </summary>
        public static StackValue Add(StackValue left, StackValue right) {
            if (IntPtr.Size != 4) {
                return LongBox.Multiply(left, right);
            }
            return IntBox.Multiply(left, right);
        }
        public override double ToDouble() {
            return innerValue.ToDouble();
        }
        public override sbyte ToSByte() {
            return innerValue.ToSByte();
        }
        public static StackValue Subtract(StackValue left, StackValue right) {
            if (IntPtr.Size == 4) {
                return IntBox.Modulo(left, right);
            }
            return LongBox.Remainder(left, right);
        }
        public override short ToInt16() {
            return innerValue.ToInt16();
        }
        public override ulong ToUInt64() {
            return innerValue.ToUInt64();
        }
        public override bool ToBoolean() {
            // Tests the raw handle, not innerValue, so only a zero pointer is false.
            return handle != IntPtr.Zero;
        }
        public override nint ToIntPtr() {
            return handle;
        }
        public static StackValue Multiply(StackValue left, StackValue right) {
            if (IntPtr.Size != 4) {
                return LongBox.AddValues(left, right);
            }
            return IntBox.Add(left, right);
        }
        public static StackValue Divide(StackValue left, StackValue right) {
            if (IntPtr.Size != 4) {
                return LongBox.ShiftLeft(left, right);
            }
            return IntBox.ShiftLeft(left, right);
        }
        public override void SetObject(object value) {
            // Unboxing throws InvalidCastException unless the object is a boxed nint, and
            // NullReferenceException on null. The inner box is then refreshed from the new handle.
            handle = (nint)value;
            innerValue = FromIntPtr(handle);
        }
        public static StackValue Remainder(StackValue left, StackValue right) {
            if (IntPtr.Size != 4) {
                return LongBox.Compare(left, right);
            }
            return IntBox.Maximum(left, right);
        }
        public static StackValue BitwiseAnd(StackValue left, StackValue right) {
            if (IntPtr.Size != 4) {
                return LongBox.Divide(left, right);
            }
            return IntBox.Divide(left, right);
        }
        public override uint ToUInt32() {
            return innerValue.ToUInt32();
        }
        public override long ToInt64() {
            return innerValue.ToInt64();
        }
        /// <summary>
        /// On 32-bit the pointer is read as an int and on 64-bit as a long, so the inner box
        /// matches the native width.
        /// </summary>
        private static StackValue FromIntPtr(IntPtr pointer) {
            if (IntPtr.Size == 4) {
                return new IntBox(pointer.ToInt32());
            }
            return new LongBox(pointer.ToInt64());
        }
        public override nuint ToUIntPtr() {
            return innerValue.ToUIntPtr();
        }
        public static StackValue Negate(StackValue operand) {
            if (IntPtr.Size != 4) {
                return LongBox.FromUnsignedToLong(operand);
            }
            return IntBox.Promote(operand);
        }
        public static StackValue ShiftLeft(StackValue left, StackValue right) {
            if (IntPtr.Size != 4) {
                return LongBox.ComputeAndNot(left, right);
            }
            return IntBox.BitwiseNor2(left, right);
        }
        public override float ToSingle() {
            return innerValue.ToSingle();
        }
        public override int ToInt32() {
            return innerValue.ToInt32();
        }
        public static StackValue BitwiseOr(StackValue left, StackValue right) {
            if (IntPtr.Size != 4) {
                return LongBox.NegatedBitwiseOr(left, right);
            }
            return IntBox.BitwiseNor(left, right);
        }
        public override StackValue Clone() {
            // Passing only the handle lets the constructor rebuild innerValue, so the clone shares
            // no box with the original.
            return new PointerValue(handle);
        }
        public override ushort ToUInt16() {
            return innerValue.ToUInt16();
        }
        public static StackValue BitwiseXor(StackValue left, StackValue right) {
            if (IntPtr.Size == 4) {
                return IntBox.Combine(left, right);
            }
            return LongBox.ShiftRight(left, right);
        }
        public override byte ToByte() {
            return innerValue.ToByte();
        }
        public PointerValue(nint handle) {
            this.handle = handle;
            innerValue = FromIntPtr(this.handle);
        }
    }

    private sealed partial class ShortValue : StackValue {
        private short value;
        public override sbyte ToSByte() {
            return (sbyte)value;
        }
        /// <summary>
        /// Truncates to 16 bits and sets flag 1 when the unsigned source exceeds 32767. For
        /// example, 40000 is stored as -25536 with flag 1.
        /// </summary>
        public static StackValue Normalize(StackValue source) {
            ulong raw = source.ToUInt64();
            int flags = 0;
            if (raw > 32767) {
                flags |= 1;
            }
            source = new IntBox((short)raw);
            source.SetIntValue(flags);
            return source;
        }
        public override NumericValue ToDecimal() {
            return new IntBox(ToInt32());
        }
        public override byte ToByte() {
            return (byte)value;
        }
        public override int ToInt32() {
            return value;
        }
        public override void SetObject(object source) {
            value = Convert.ToInt16(source);
        }
        public override object GetObject() {
            return value;
        }
        public override uint ToUInt32() {
            // Casting a negative short sign-extends, so -1 becomes 4294967295.
            return (uint)value;
        }
        public override short ToInt16() {
            return value;
        }
        public override StackValue Clone() {
            return new ShortValue(value);
        }
        public override ushort ToUInt16() {
            // The cast keeps the bit pattern, so -1 becomes 65535.
            return (ushort)value;
        }
    }

    private abstract class ElementBase : NumericValue {
        /// <summary>
        /// Subclasses report themselves as null values unless they override this.
        /// </summary>
        public override bool IsNullValue() {
            return true;
        }
    }

    private sealed partial class EnumValue : NumericValue {
        /// <summary>
        /// inner is derived from enumValue by FromEnum, and SetObject updates both together.
        /// </summary>
        private StackValue inner;
        private Enum enumValue;
        public override ushort ToUInt16() {
            return inner.ToUInt16();
        }
        public override nuint ToUIntPtr() {
            // On 32-bit the value is taken from ToUInt32, so only the low 32 bits reach the
            // pointer.
            ulong raw = IntPtr.Size != 4 ? ToUInt64() : ToUInt32();
            return new UIntPtr(raw);
        }
        public override double ToDouble() {
            return inner.ToDouble();
        }
        private static StackValue FromEnum(Enum value) {
            // Chooses the box by the enum's underlying type. A UInt64 enum whose value is
            // ulong.MaxValue becomes LongBox(-1), and a UInt32 value of 0xFFFFFFFF becomes
            // IntBox(-1) through the int cast. Any other type code throws
            // InvalidOperationException.
            switch (value.GetTypeCode()) {
                case TypeCode.Int64:
                    return new LongBox(Convert.ToInt64((object)value));
                case TypeCode.UInt64:
                    return new LongBox((long)Convert.ToUInt64((object)value));
                case TypeCode.Byte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                    return new IntBox((int)Convert.ToUInt32((object)value));
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                    return new IntBox(Convert.ToInt32((object)value));
                default:
                    throw new InvalidOperationException();
            }
        }
        public override StackValue Clone() {
            return new EnumValue(enumValue);
        }
        public override int ToInt32() {
            return inner.ToInt32();
        }
        public override short ToInt16() {
            return inner.ToInt16();
        }
        public override Type ToType() {
            return enumValue.GetType();
        }
        public override long ToInt64() {
            return inner.ToInt64();
        }
        public override object GetObject() {
            return enumValue;
        }
        public override nint ToIntPtr() {
            // On 32-bit only ToInt32 is used, so the pointer matches a 4-byte width.
            long raw = IntPtr.Size != 4 ? ToInt64() : ToInt32();
            return new IntPtr(raw);
        }
        public override float ToSingle() {
            return inner.ToSingle();
        }
        public override void SetObject(object value) {
            // A null value is rejected before the cast. A non-enum object fails the cast with
            // InvalidCastException.
            if (value == null) {
                throw new ArgumentException();
            }
            enumValue = (Enum)value;
            inner = FromEnum(enumValue);
        }
        public override sbyte ToSByte() {
            return inner.ToSByte();
        }
        public override ulong ToUInt64() {
            return inner.ToUInt64();
        }
        public override byte ToByte() {
            return inner.ToByte();
        }
        public override uint ToUInt32() {
            return inner.ToUInt32();
        }
    }

    private sealed class ReferenceFactory : NumericValue {
        /// <summary>
        /// inner is the width-matched signed form of pointerValue, and it is refreshed together
        /// with it.
        /// </summary>
        private StackValue inner;
        private nuint pointerValue;
        public override long ToInt64() {
            return inner.ToInt64();
        }
        public override float ToSingle() {
            return inner.ToSingle();
        }
        public override nuint ToUIntPtr() {
            return pointerValue;
        }
        public override bool ToBoolean() {
            // Tests the stored pointer directly, so only zero is false.
            return pointerValue != UIntPtr.Zero;
        }
        public override StackValue Clone() {
            return new ReferenceFactory(pointerValue);
        }
        public override byte ToByte() {
            return inner.ToByte();
        }
        public override ulong ToUInt64() {
            return inner.ToUInt64();
        }
        public override int ToInt32() {
            return inner.ToInt32();
        }
        public override double ToDouble() {
            return inner.ToDouble();
        }
        public override uint ToUInt32() {
            return inner.ToUInt32();
        }
        public override short ToInt16() {
            return inner.ToInt16();
        }
        /// <summary>
        /// Calls UInt32Value.PromoteUInt32 on 32-bit and LoadOperation.CreateFrom otherwise.
        /// </summary>
        public static StackValue ConvertValue(StackValue value) {
            if (IntPtr.Size == 4) {
                return UInt32Value.PromoteUInt32(value);
            }
            return LoadOperation.CreateFrom(value);
        }
        public override sbyte ToSByte() {
            return inner.ToSByte();
        }
        public override ushort ToUInt16() {
            return inner.ToUInt16();
        }
        /// <summary>
        /// The unsigned pointer is reinterpreted as signed, so 0x80000000 on 32-bit becomes
        /// int.MinValue.
        /// </summary>
        private static StackValue FromUIntPtr(UIntPtr pointer) {
            if (IntPtr.Size == 4) {
                return new IntBox((int)pointer.ToUInt32());
            }
            return new LongBox((long)pointer.ToUInt64());
        }
        public override nint ToIntPtr() {
            return inner.ToIntPtr();
        }
        public override void SetObject(object value) {
            // Unboxing requires a boxed nuint; anything else throws before inner is rebuilt,
            // leaving both fields as they were.
            pointerValue = (nuint)value;
            inner = FromUIntPtr(pointerValue);
        }
        public override object GetObject() {
            return pointerValue;
        }
        public ReferenceFactory(nuint pointerValue) {
            this.pointerValue = pointerValue;
            inner = FromUIntPtr(this.pointerValue);
        }
    }

    /// <summary>
    /// Members are listed out of numeric order, so code must compare their values, not their
    /// positions. The values with System.TypeCode names equal the TypeCode members of the same
    /// names.
    /// </summary>
    private enum ElementKind : int {
        Int16 = 7,
        SByte = 5,
        UInt16 = 8,
        DateTime = 16,
        Empty = 0,
        DBNull = 2,
        UInt32 = 10,
        Int32 = 9,
        Value32 = 32,
        Int64 = 11,
        Byte = 6,
        Boolean = 3,
        Value64 = 64,
        Object = 1,
        Char = 4,
        Decimal = 15,
    }

    /// <summary>
    /// Takes and returns nothing, so a handler works only through state it can reach, such as
    /// instance fields or captured variables.
    /// </summary>
    internal delegate void OpcodeHandler();
}
