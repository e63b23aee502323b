/*
 * Represents interpreted values as NumericValue subclasses, each of which can convert to the
 * primitive widths, box itself and clone. The short and sbyte holders keep one narrow field and
 * widen to IntValue for integer work, and their static Normalize helpers narrow any value while
 * recording an out-of-range flag in the stored int. EvalStack keeps values in a list, reserves
 * leading slots and addresses entries from the end with negative indexes. EnumValue,
 * BoxedReference, VolatileValue and IntPtrValue answer reads through an inner value, and
 * VolatileValue adds a full memory barrier around each access.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

#pragma warning disable
public partial class MethodBodyInterpreter
{
    private sealed partial class MethodBaseBox : NumericBase {
        /// <summary>
        /// Hands back the stored method object itself instead of a numeric form.
        /// </summary>
        public override object GetBoxedValue() {
            return method;
        }
    }

    private sealed partial class ArrayOps : NumericValue {
        private short shortValue;

        /// <summary>
        /// Narrows any value to 16 bits. The unsigned marker in bit 4 of the stored flags is read
        /// but never copied to the result. Bit 8 is set unless the value, read as unsigned or
        /// signed, fits a short. For example, 70000 gives (short)70000 = 4464 with flag 8.
        /// </summary>
        public static NumericValue Normalize(NumericValue value) {
            ulong raw = value.ToUInt64();
            bool isUnsigned = (value.GetStoredInt() & 4) != 0;
            int flags = 0;
            // In the signed case the value must survive a sign-extending round trip through short.
            // Raw 0xFFFFFFFFFFFFFFFF reads as -1 both as long and as short, so it is in range. In
            // the unsigned case the same raw value is far above 32767, so it is flagged.
            bool inRange = isUnsigned ? raw <= (ulong)short.MaxValue : (long)raw == (short)raw;
            if (!inRange) {
                flags |= 8;
            }
            // The result is an IntValue holding the sign-extended short, so later integer work
            // sees an int.
            NumericValue result = new IntValue((short)raw);
            result.SetStoredInt(flags);
            return result;
        }

        public override sbyte ToSByte() {
            return (sbyte)shortValue;
        }

        public override void SetFromObject(object value) {
            // Convert.ToInt16 throws OverflowException for values outside -32768..32767 and
            // returns 0 for null.
            shortValue = Convert.ToInt16(value);
        }

        public override ushort ToUInt16() {
            // This reinterprets the bits, so a stored -1 reads as 65535.
            return (ushort)shortValue;
        }

        public override object GetBoxedValue() {
            return shortValue;
        }

        public override uint ToUInt32() {
            // The short is sign-extended before the reinterpretation, so -1 reads as 4294967295.
            return (uint)shortValue;
        }

        public override Type GetValueType() {
            return typeof(short);
        }

        public override NumericBase ToIntegerValue() {
            // EvalStack.AddFrom stores values through this call, so a short is widened to an int
            // before it enters the list.
            return new IntValue(ToInt32());
        }

        public override byte ToByte() {
            // Only the low 8 bits are kept, so 300 reads as 44.
            return (byte)shortValue;
        }

        public override short ToInt16() {
            return shortValue;
        }

        public override NumericValue Clone() {
            return new ArrayOps(shortValue);
        }

        public override int ToInt32() {
            return shortValue;
        }
    }

    /// <summary>
    /// Holds values in a list whose first limit entries are slots reserved by Push. Entries are
    /// appended and popped at the end.
    /// </summary>
    private sealed class EvalStack : IValueList {
        private int limit;
        private List<NumericValue> items;

        public void TruncateToLimit() {
            // Keeps only the first limit entries. After Push(3) and two AddFrom calls the list has
            // 5 items, and indexes 4 and 3 are removed.
            while (items.Count > limit) {
                items.RemoveAt(limit);
            }
        }

        public NumericValue GetLast() {
            return items[items.Count - 1];
        }

        public EvalStack() {
            items = new List<NumericValue>();
        }

        public override void Push(int count) {
            // The null slots are inserted at the front, so any entries already in the list move up
            // by count, and a later TruncateToLimit drops them as well.
            limit = count;
            for (int i = 0; i < limit; i++) {
                items.Insert(0, null);
            }
        }

        public NumericValue SetAt(int index, NumericValue value) {
            if (index < 0) {
                // A negative index counts from the end but is offset by one. With 5 items, index
                // -1 becomes 3, the second entry from the end, not the last.
                index += items.Count - 1;
            }
            items[index] = value;
            return value;
        }

        public NumericValue PopLast() {
            // On an empty list this index is -1, and the List indexer throws
            // ArgumentOutOfRangeException.
            int last = items.Count - 1;
            NumericValue value = items[last];
            items.RemoveAt(last);
            return value;
        }

        public NumericValue GetAt(int index) {
            if (index < 0) {
                index += items.Count - 1;
            }
            return items[index];
        }

        public void AddFrom(NumericValue source) {
            // The value is stored in its integer form, so short and sbyte holders enter the list
            // as IntValue.
            items.Add((NumericValue)source.ToIntegerValue());
        }

        public override int GetCurrentPosition() {
            // The count includes the reserved null slots as well as the values pushed after them.
            return items.Count;
        }
    }

    private sealed partial class EnumValue : NumericBase {
        /// <summary>
        /// Numeric reads use this converted form, while boxing returns the original enum, so the
        /// boxed type stays the enum type.
        /// </summary>
        private NumericValue inner;
        private Enum enumValue;

        public override short ToInt16() {
            return inner.ToInt16();
        }

        public override float ToSingle() {
            return inner.ToSingle();
        }

        public override byte ToByte() {
            return inner.ToByte();
        }

        public override sbyte ToSByte() {
            return inner.ToSByte();
        }

        public override object GetBoxedValue() {
            return enumValue;
        }

        public override nint ToNativeInt() {
            long value;
            // On 64-bit the whole 64-bit value is used. On 32-bit only the int form is used, which
            // keeps new IntPtr within range.
            if (IntPtr.Size != 4) {
                value = ToInt64();
            } else {
                value = ToInt32();
            }
            return new IntPtr(value);
        }

        public override double ToDouble() {
            return inner.ToDouble();
        }

        public override Type GetValueType() {
            return enumValue.GetType();
        }

        private static NumericValue FromEnum(Enum value) {
            // The switch is on the enum's underlying type. Unsigned types up to 32 bits go through
            // uint into int, so a uint enum value of 4000000000 becomes -294967296.
            switch (value.GetTypeCode()) {
            case TypeCode.Byte:
            case TypeCode.UInt16:
            case TypeCode.UInt32:
                return new IntValue((int)Convert.ToUInt32(value));
            case TypeCode.SByte:
            case TypeCode.Int16:
            case TypeCode.Int32:
                return new IntValue(Convert.ToInt32(value));
            case TypeCode.UInt64:
                // The 64-bit unsigned value is reinterpreted, so values above long.MaxValue become
                // negative.
                return new LongValue((long)Convert.ToUInt64(value));
            case TypeCode.Int64:
                return new LongValue(Convert.ToInt64(value));
            default:
                // Any other underlying type code has no numeric holder here, so it throws.
                throw new InvalidOperationException();
            }
        }

        public override void SetFromObject(object value) {
            if (value == null) {
                throw new ArgumentException();
            }
            // A non-null object that is not an Enum throws InvalidCastException at this cast.
            enumValue = (Enum)value;
            inner = FromEnum(enumValue);
        }

        public override nuint AsUIntPtr() {
            ulong value;
            // This mirrors ToNativeInt and takes the 32-bit unsigned form when pointers are 4
            // bytes.
            if (IntPtr.Size == 4) {
                value = ToUInt32();
            } else {
                value = ToUInt64();
            }
            return new UIntPtr(value);
        }

        public override NumericValue Clone() {
            return new EnumValue(enumValue);
        }

        public override ulong ToUInt64() {
            return inner.ToUInt64();
        }

        public override ushort ToUInt16() {
            return inner.ToUInt16();
        }

        public override long ToInt64() {
            return inner.ToInt64();
        }

        public override uint ToUInt32() {
            return inner.ToUInt32();
        }

        public override int ToInt32() {
            return inner.ToInt32();
        }
    }

    private sealed partial class BoxedReference : BoxedValueBase {
        private NumericValue inner;

        /// <summary>
        /// Every member shown forwards to inner. IsNullValue is not overridden, so it comes from
        /// BoxedValueBase and returns true.
        /// </summary>
        public override object GetBoxedValue() {
            return inner.GetBoxedValue();
        }

        public override Type GetValueType() {
            return inner.GetValueType();
        }

        public override NumericValue Clone() {
            return new BoxedReference(inner);
        }

        public override object GetFieldValue(FieldInfo field) {
            return inner.GetFieldValue(field);
        }

        public override void SetFromObject(object value) {
            inner.SetFromObject(value);
        }

        public override void SetFieldValue(FieldInfo field, object value) {
            inner.SetFieldValue(field, value);
        }
    }

    private sealed partial class FieldAccessor : BoxedValueBase {
        private object target;
        private FieldInfo field;

        public override void SetFromObject(object value) {
            // The field is read again on every call, so the list that is used is whatever the
            // target's field holds at that moment.
            IValueList list = (IValueList)field.GetValue(target);
            // The value is unboxed as an int, so a boxed long or short throws
            // InvalidCastException. Against an EvalStack this inserts that many null slots at the
            // front.
            list.Push((int)value);
        }

        public override object GetBoxedValue() {
            IValueList list = (IValueList)field.GetValue(target);
            // Returns the list's count boxed as an int, which SetFromObject accepts back.
            return list.GetCurrentPosition();
        }

        public override NumericValue Clone() {
            return new FieldAccessor(field, target);
        }
    }

    private sealed class SByteValue : NumericValue {
        private sbyte sbyteValue;

        public override NumericBase ToIntegerValue() {
            return new IntValue(ToInt32());
        }

        public override void SetFromObject(object value) {
            sbyteValue = Convert.ToSByte(value);
        }

        public override object GetBoxedValue() {
            return sbyteValue;
        }

        public override int ToInt32() {
            return sbyteValue;
        }

        public override ushort ToUInt16() {
            // The sbyte is sign-extended first, so -1 reads as 65535.
            return (ushort)sbyteValue;
        }

        public override sbyte ToSByte() {
            return sbyteValue;
        }

        public override byte ToByte() {
            // This reinterprets the bits, so -1 reads as 255.
            return (byte)sbyteValue;
        }

        public static NumericValue Normalize(NumericValue value) {
            ulong raw = value.ToUInt64();
            bool isUnsigned = (value.GetStoredInt() & 4) != 0;
            int flags = 0;
            // In the signed case 200 narrows to -56, which does not equal 200, so flag 8 is set.
            // In the unsigned case anything above 127 is flagged.
            bool inRange = isUnsigned ? raw <= (ulong)sbyte.MaxValue : (long)raw == (sbyte)raw;
            if (!inRange) {
                flags |= 8;
            }
            NumericValue result = new IntValue((sbyte)raw);
            // Only 0 or 8 is stored, so the unsigned bit tested above does not carry into the
            // result.
            result.SetStoredInt(flags);
            return result;
        }

        public override uint ToUInt32() {
            return (uint)sbyteValue;
        }

        public override NumericValue Clone() {
            return new SByteValue(sbyteValue);
        }

        public override short ToInt16() {
            return sbyteValue;
        }

        public SByteValue(sbyte value) {
            sbyteValue = value;
        }
    }

    private sealed class VolatileValue : NumericBase {
        private NumericValue inner;

        public override Type GetValueType() {
            return inner.GetValueType();
        }

        public override NumericValue Clone() {
            // A volatile wrapper cannot be cloned, so any call to Clone on it throws.
            throw new InvalidOperationException();
        }

        public override sbyte ToSByte() {
            var result = inner.ToSByte();
            // Each read takes the inner value first and then places a full fence, so later memory
            // operations cannot move ahead of the read.
            Thread.MemoryBarrier();
            return result;
        }

        public override ushort ToUInt16() {
            var result = inner.ToUInt16();
            Thread.MemoryBarrier();
            return result;
        }

        public override uint ToUInt32() {
            var result = inner.ToUInt32();
            Thread.MemoryBarrier();
            return result;
        }

        public override object GetBoxedValue() {
            var result = inner.GetBoxedValue();
            Thread.MemoryBarrier();
            return result;
        }

        public override ulong ToUInt64() {
            var result = inner.ToUInt64();
            Thread.MemoryBarrier();
            return result;
        }

        public override bool ToBoolean() {
            var result = inner.ToBoolean();
            Thread.MemoryBarrier();
            return result;
        }

        public override void SetFieldValue(FieldInfo field, object value) {
            // Writes place the fence before the store, so earlier memory operations complete
            // before the inner value changes.
            Thread.MemoryBarrier();
            inner.SetFieldValue(field, value);
        }

        public override int ToInt32() {
            int result = inner.ToInt32();
            Thread.MemoryBarrier();
            return result;
        }

        public override object GetFieldValue(FieldInfo field) {
            var result = inner.GetFieldValue(field);
            Thread.MemoryBarrier();
            return result;
        }

        public override float ToSingle() {
            var result = inner.ToSingle();
            Thread.MemoryBarrier();
            return result;
        }

        public override bool IsNullValue() {
            // This check is forwarded without a barrier, unlike the conversions.
            return inner.IsNullValue();
        }

        public override double ToDouble() {
            var result = inner.ToDouble();
            Thread.MemoryBarrier();
            return result;
        }

        public override short ToInt16() {
            var result = inner.ToInt16();
            Thread.MemoryBarrier();
            return result;
        }

        public override long ToInt64() {
            var result = inner.ToInt64();
            Thread.MemoryBarrier();
            return result;
        }

        public override byte ToByte() {
            byte result = inner.ToByte();
            Thread.MemoryBarrier();
            return result;
        }

        public override void SetFromObject(object value) {
            Thread.MemoryBarrier();
            inner.SetFromObject(value);
        }
    }

    private abstract class BoxedValueBase : NumericBase {
        protected BoxedValueBase() {
        }

        /// <summary>
        /// Every derived type reports a null value unless it overrides this. BoxedReference and
        /// FieldAccessor do not override it.
        /// </summary>
        public override bool IsNullValue() {
            return true;
        }
    }

    private sealed partial class IntPtrValue : NumericBase {
        private NumericValue first;
        private nint nativeHandle;

        public static NumericValue Add(NumericValue left, NumericValue right) {
            // Pointer width selects the helper: 8-byte pointers use the LongValue routine, and
            // 4-byte pointers use the IntValue routine.
            if (IntPtr.Size != 4) {
                return LongValue.BitwiseNor(left, right);
            }
            return IntValue.Merge(left, right);
        }

        public override int ToInt32() {
            // Numeric reads go through first, while boxing and cloning use nativeHandle.
            return first.ToInt32();
        }

        public override ushort ToUInt16() {
            return first.ToUInt16();
        }

        public override float ToSingle() {
            return first.ToSingle();
        }

        public override byte ToByte() {
            return first.ToByte();
        }

        public override object GetBoxedValue() {
            return nativeHandle;
        }

        public override NumericValue Clone() {
            // The clone is built from nativeHandle alone, and first is not passed.
            return new IntPtrValue(nativeHandle);
        }
    }
}
