/*
 * Converts interpreter stack values from one runtime type to another and builds them from plain
 * objects. ConvertTo reads the current value through the virtual accessors and wraps it in the
 * wrapper for the target type. FromObject does the same dispatch but starts from a boxed object
 * and uses Convert. The base accessors route through GetBoxedValue and Convert, which
 * range-checks, while numeric wrappers override them with direct casts that wrap. NormalizeNumeric
 * and NarrowToInt32 report problems as bit 32 of a flag word instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public partial class ArithmeticHelpers
{
    private abstract partial class StackValue
    {
        /// <summary>
        /// Enums are handled before the switch because Type.GetTypeCode reports an enum as its
        /// underlying integer code. Without this check, an enum target would get a plain integer
        /// wrapper.
        /// </summary>
        public unsafe StackValue ConvertTo(Type targetType)
        {
            if (targetType.IsEnum)
            {
                // A boxed value that is not already an Enum, such as an int 2, becomes the target
                // enum member with that numeric value. A null boxed value is passed on as null.
                object value = GetBoxedValue();
                if (value != null && !(value is Enum))
                {
                    value = Enum.ToObject(targetType, value);
                }

                return new EnumValue((Enum)value);
            }

            switch (Type.GetTypeCode(targetType))
            {
                case TypeCode.Boolean:
                    return new BoolValue(ToBooleanValue());
                case TypeCode.Char:
                    return new CharValue(ToCharValue());
                case TypeCode.SByte:
                    return new SByteValue(ToSByteValue());
                case TypeCode.Byte:
                    return new ByteValue(GetByte());
                case TypeCode.Int16:
                    return new Int16Value(ToInt16Value());
                case TypeCode.UInt16:
                    return new UInt16Value(GetUInt16());
                case TypeCode.Int32:
                    return new Int32Value(ToInt32Value());
                case TypeCode.UInt32:
                    return new HandleMapper(ToUInt32Value());
                case TypeCode.Int64:
                    return new LongValue(GetInt64());
                case TypeCode.UInt64:
                    return new HandleFactory(ToUInt64Value());
                case TypeCode.Single:
                    return new SingleValue(GetFloat());
                case TypeCode.Double:
                    return new DoubleValue(ToDoubleValue());
                default:
                    // IntPtr and UIntPtr are tested before IsValueType because both are value
                    // types and would otherwise be wrapped by LoadTokenOp.
                    if (targetType == typeof(IntPtr))
                    {
                        return new NativeIntValue(ToIntPtr());
                    }

                    if (targetType == typeof(UIntPtr))
                    {
                        return new NativeUIntValue(ToUIntPtr());
                    }

                    // Any other struct keeps its boxed value unchanged inside LoadTokenOp.
                    if (targetType.IsValueType)
                    {
                        return new LoadTokenOp(GetBoxedValue());
                    }

                    // The pointer is rebuilt from the native integer this value reports and boxed
                    // as a reflection Pointer of the requested pointer type. ObjectValue therefore
                    // carries both the box and the type.
                    if (targetType.IsPointer)
                    {
                        IntPtr pointer = ToIntPtr();
                        object boxed = Pointer.Box(pointer.ToPointer(), targetType);
                        return new ObjectValue(boxed, targetType);
                    }

                    // Reference types and anything else unmatched are wrapped with the boxed value
                    // as is.
                    return new ObjectValue2(GetBoxedValue());
            }
        }

        public virtual int GetRank()
        {
            return rank;
        }

        /// <summary>
        /// Base conversions go through the boxed value and Convert, which throws OverflowException
        /// when the value is out of range. Numeric wrappers override these with casts that wrap
        /// instead.
        /// </summary>
        public virtual uint ToUInt32Value()
        {
            return Convert.ToUInt32(GetBoxedValue());
        }

        /// <summary>
        /// Only wrappers that override this can report an underlying type; the base throws.
        /// </summary>
        public virtual Type GetUnderlyingType()
        {
            throw new InvalidOperationException();
        }

        public virtual ulong ToUInt64Value()
        {
            return Convert.ToUInt64(GetBoxedValue());
        }

        public virtual sbyte ToSByteValue()
        {
            return Convert.ToSByte(GetBoxedValue());
        }

        public virtual double ToDoubleValue()
        {
            return Convert.ToDouble(GetBoxedValue());
        }

        /// <summary>
        /// Rank bit 4 selects the single-precision check, and other values are read as double. The
        /// result is an Int32Value holding 0 for a finite number and 32 for NaN or either infinity;
        /// a float 1f/0f, for example, gives 32.
        /// </summary>
        public static StackValue NormalizeNumeric(StackValue value)
        {
            int flags = 0;

            if ((value.GetRank() & 4) != 0)
            {
                float single = value.GetFloat();
                if (float.IsNaN(single) || float.IsInfinity(single))
                {
                    flags |= 32;
                }
            }
            else
            {
                double number = value.ToDoubleValue();
                if (double.IsNaN(number) || double.IsInfinity(number))
                {
                    flags |= 32;
                }
            }

            return new Int32Value(flags);
        }

        public virtual short ToInt16Value()
        {
            return Convert.ToInt16(GetBoxedValue());
        }

        /// <summary>
        /// Defaults to false, so only overriding wrappers report a value.
        /// </summary>
        public virtual bool HasValue()
        {
            return false;
        }

        public virtual CloneBase ToNumericValue()
        {
            throw new InvalidOperationException();
        }

        public virtual char ToCharValue()
        {
            return Convert.ToChar(GetBoxedValue());
        }

        public virtual bool ToBooleanValue()
        {
            return Convert.ToBoolean(GetBoxedValue());
        }

        /// <summary>
        /// Mirrors ConvertTo but starts from a raw object. In the numeric and boolean cases,
        /// Convert turns null into zero or false and throws OverflowException for out-of-range
        /// input.
        /// </summary>
        public static unsafe StackValue FromObject(object value, Type targetType)
        {
            if (targetType.IsEnum)
            {
                if (value != null && !(value is Enum))
                {
                    value = Enum.ToObject(targetType, value);
                }

                return new EnumValue((Enum)value);
            }

            switch (Type.GetTypeCode(targetType))
            {
                case TypeCode.Boolean:
                    return new BoolValue(Convert.ToBoolean(value));
                case TypeCode.Char:
                    return new CharValue(Convert.ToChar(value));
                case TypeCode.SByte:
                    return new SByteValue(Convert.ToSByte(value));
                case TypeCode.Byte:
                    return new ByteValue(Convert.ToByte(value));
                case TypeCode.Int16:
                    return new Int16Value(Convert.ToInt16(value));
                case TypeCode.UInt16:
                    return new UInt16Value(Convert.ToUInt16(value));
                case TypeCode.Int32:
                    return new Int32Value(Convert.ToInt32(value));
                case TypeCode.UInt32:
                    return new HandleMapper(Convert.ToUInt32(value));
                case TypeCode.Int64:
                    return new LongValue(Convert.ToInt64(value));
                case TypeCode.UInt64:
                    return new HandleFactory(Convert.ToUInt64(value));
                case TypeCode.Single:
                    return new SingleValue(Convert.ToSingle(value));
                case TypeCode.Double:
                    return new DoubleValue(Convert.ToDouble(value));
            }

            if (targetType == typeof(IntPtr))
            {
                // A null value becomes IntPtr.Zero. Any other value must be a boxed IntPtr, or the
                // unboxing cast throws InvalidCastException.
                IntPtr handle = value == null ? IntPtr.Zero : (IntPtr)value;
                return new NativeIntValue(handle);
            }

            if (targetType == typeof(UIntPtr))
            {
                UIntPtr handle = value == null ? UIntPtr.Zero : (UIntPtr)value;
                return new NativeUIntValue(handle);
            }

            if (targetType.IsValueType)
            {
                return new LoadTokenOp(value);
            }

            if (targetType.IsPointer)
            {
                // The value must be a reflection Pointer box, and null becomes a null pointer.
                // Either way, the pointer is then reboxed under the target pointer type.
                void* pointer = value == null ? null : Pointer.Unbox(value);
                object boxed = Pointer.Box(pointer, targetType);
                return new ObjectValue(boxed, targetType);
            }

            return new ObjectValue2(value);
        }

        public virtual int ToInt32Value()
        {
            return Convert.ToInt32(GetBoxedValue());
        }

        protected StackValue()
        {
        }
    }

    /// <summary>
    /// Orders entries ascending by sequence and, for equal sequences, descending by priority. It
    /// also collects LocalSlot entries built from a kind, offset and length.
    /// </summary>
    private sealed class Record
    {
        private int priority;
        private List<LocalSlot> items;

        private int sequence;

        /// <summary>
        /// A null other sorts before this record. For example, with sequence 3 on both sides, a
        /// record with priority 5 compared to one with priority 2 evaluates 2.CompareTo(5), giving
        /// -1, so the priority-5 record comes first.
        /// </summary>
        public int CompareTo(Record other)
        {
            if (other == null)
            {
                return 1;
            }

            int result = sequence.CompareTo(other.GetSequence());
            if (result != 0)
            {
                return result;
            }

            return other.GetPriority().CompareTo(priority);
        }

        public int GetSequence()
        {
            return sequence;
        }

        public List<LocalSlot> GetItems()
        {
            return items;
        }

        public int GetPriority()
        {
            return priority;
        }

        /// <summary>
        /// Appends in call order; nothing here sorts or deduplicates the slots.
        /// </summary>
        public void AddItem(byte kind, int offset, int length)
        {
            items.Add(new LocalSlot(kind, offset, length));
        }
    }

    /// <summary>
    /// Reads and type queries come only from first, while second mirrors every write.
    /// </summary>
    private sealed class ConditionalValue : IValueAccessor
    {
        private StackValue second;
        private StackValue first;

        public override Type GetUnderlyingType()
        {
            return first.GetUnderlyingType();
        }

        public override object GetBoxedValue()
        {
            return first.GetBoxedValue();
        }

        /// <summary>
        /// The copy shares the same first and second instances, so writes through the clone still
        /// reach both originals.
        /// </summary>
        public override StackValue Clone()
        {
            return new ConditionalValue(first, second);
        }

        /// <summary>
        /// Writing first and then reading it back means second gets first's converted form rather
        /// than the raw argument. For example, if first is an Int16Value, second receives the short
        /// produced by Convert.ToInt16.
        /// </summary>
        public override void SetValue(object value)
        {
            first.SetValue(value);
            second.SetValue(first.GetBoxedValue());
        }

        public ConditionalValue(StackValue first, StackValue second)
        {
            this.first = first;
            this.second = second;
        }
    }

    private sealed class Int16Value : StackValue
    {
        private short value;

        public override object GetBoxedValue()
        {
            return value;
        }

        /// <summary>
        /// These casts are unchecked and keep the low bits. A stored 300 yields 44 as sbyte and
        /// byte, and a stored -1 yields 65535 as ushort and 4294967295 as uint.
        /// </summary>
        public override sbyte ToSByteValue()
        {
            return (sbyte)value;
        }

        public override short ToInt16Value()
        {
            return value;
        }

        public override byte GetByte()
        {
            return (byte)value;
        }

        /// <summary>
        /// Reads the source as ulong and flags anything above 32767 with bit 32 via SetTag. It then
        /// keeps the low 16 bits, sign-extended into an Int32Value; for example, 40000 sets the
        /// flag and stores -25536.
        /// </summary>
        public static StackValue NarrowToInt32(StackValue source)
        {
            ulong raw = source.ToUInt64Value();
            int flags = 0;

            if (raw > (ulong)short.MaxValue)
            {
                flags |= 32;
            }

            StackValue result = new Int32Value((short)raw);
            result.SetTag(flags);
            return result;
        }

        public override ushort GetUInt16()
        {
            return (ushort)value;
        }

        public override StackValue Clone()
        {
            return new Int16Value(value);
        }

        public override uint ToUInt32Value()
        {
            return (uint)value;
        }

        /// <summary>
        /// Widens the short to an Int32Value holding the same number.
        /// </summary>
        public override CloneBase ToNumericValue()
        {
            return new Int32Value(ToInt32Value());
        }

        public override int ToInt32Value()
        {
            return value;
        }

        /// <summary>
        /// Convert.ToInt16 throws OverflowException outside -32768 to 32767, so out-of-range input
        /// is rejected rather than wrapped.
        /// </summary>
        public override void SetValue(object newValue)
        {
            value = Convert.ToInt16(newValue);
        }

        public Int16Value(short value)
        {
            this.value = value;
        }
    }

    private sealed partial class LongValue : CloneBase
    {
        private long value;

        /// <summary>
        /// Casts keep the low bits: 4294967296 gives 0 as uint and int, and -1 gives
        /// 18446744073709551615 as ulong.
        /// </summary>
        public override uint ToUInt32Value()
        {
            return (uint)value;
        }

        public override ulong ToUInt64Value()
        {
            return (ulong)value;
        }

        /// <summary>
        /// Reinterprets the 64 bits as signed, so 18446744073709551615 becomes -1.
        /// </summary>
        public static StackValue FromUInt64(StackValue source)
        {
            ulong raw = source.ToUInt64Value();
            return new LongValue((long)raw);
        }

        public override byte GetByte()
        {
            return (byte)value;
        }

        public override int ToInt32Value()
        {
            return (int)value;
        }
    }
}
