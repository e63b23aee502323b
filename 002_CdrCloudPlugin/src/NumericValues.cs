/*
 * Wraps single values (a short, a bool, an enum, an array slot or any object) behind the shared
 * Operand API of GetValue, SetValue, Clone and typed reads, and parses a signature byte blob into
 * a calling convention, a return type and parameter types. Each wrapper owns its value, and Clone
 * builds a new wrapper from the current value. The one exception is ArrayElementValue, whose
 * clones point at the same live array slot. EnumValue keeps the enum and an integer wrapper of its
 * underlying value in step, and forwards all numeric reads to that wrapper. MethodSignature holds
 * nothing until Parse has filled its fields from the blob.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class NumericValues
{
    private sealed partial class Boxer : Operand
    {
        /// <summary>
        /// The copy holds the current short, so a later SetValue on either instance does not affect
        /// the other.
        /// </summary>
        public override Operand Clone()
        {
            return new Boxer(shortValue);
        }

        public override short ReadInt16()
        {
            return shortValue;
        }

        /// <summary>
        /// The plain cast keeps only the low 8 bits in the default unchecked context, so 300 gives
        /// 44 and -1 gives 255.
        /// </summary>
        public override byte ReadByte()
        {
            return (byte)shortValue;
        }

        /// <summary>
        /// The number comes from ReadInt32 and is widened into an IntValue.
        /// </summary>
        public override NumericValue ToNumericValue()
        {
            return new IntValue(ReadInt32());
        }

        public override object GetValue()
        {
            return shortValue;
        }

        /// <summary>
        /// Convert.ToInt16 throws OverflowException for out-of-range numbers such as 40000, and
        /// turns null into 0.
        /// </summary>
        public override void SetValue(object value)
        {
            shortValue = Convert.ToInt16(value);
        }

        /// <summary>
        /// The bits are reinterpreted rather than range-checked, so -1 becomes 65535.
        /// </summary>
        public override ushort ToUInt16()
        {
            return (ushort)shortValue;
        }

        public Boxer(short value)
        {
            shortValue = value;
        }
    }

    /// <summary>
    /// ReturnType and GetParameterTypes return null until Parse has run on this instance.
    /// </summary>
    private sealed class MethodSignature
    {
        private Type[] parameterTypes;

        private Type returnType;

        private uint genericParameterCount;

        private ValueKind kind;

        public MethodSignature()
        {
        }

        /// <summary>
        /// Only the low 4 bits of kind pick the convention, so kind 0x12 gives StdCall. Values 0
        /// and 5 to 15 all fall back to Winapi.
        /// </summary>
        public CallingConvention CallingConvention
        {
            get
            {
                switch ((int)kind & 0xF)
                {
                    case 1:
                        {
                            return CallingConvention.Cdecl;
                        }
                    case 2:
                        {
                            return CallingConvention.StdCall;
                        }
                    case 3:
                        {
                            return CallingConvention.ThisCall;
                        }
                    case 4:
                        {
                            return CallingConvention.FastCall;
                        }
                    default:
                        {
                            return CallingConvention.Winapi;
                        }
                }
            }
        }

        public Type ReturnType
        {
            get
            {
                return returnType;
            }
        }

        /// <summary>
        /// Returns true for low-nibble values 0, 1, 3, 5 and 11 and for the Char, Byte and Long
        /// kinds. Every other nibble, UInt among them, gives false.
        /// </summary>
        public bool IsByRefOrPointer
        {
            get
            {
                switch ((ValueKind)((int)kind & 0xF))
                {
                    case (ValueKind)0:
                    case (ValueKind)1:
                    case ValueKind.Char:
                    case (ValueKind)3:
                    case ValueKind.Byte:
                    case (ValueKind)5:
                    case ValueKind.Long:
                    case (ValueKind)11:
                        {
                            return true;
                        }
                    default:
                        {
                            return false;
                        }
                }
            }
        }

        /// <summary>
        /// Returns the stored array itself, so a caller writing into it changes this signature.
        /// </summary>
        public Type[] GetParameterTypes()
        {
            return parameterTypes;
        }

        /// <summary>
        /// Reads the blob in order: one kind byte, then a word-sized generic count only when bit
        /// 0x10 is set, then a layout chosen by the low nibble. That layout is either count, return
        /// type and parameters, or a return type alone, or count and parameters with no return
        /// type. For example, kind 0x01 followed by count 2 reads one return type and then two
        /// parameter types.
        /// </summary>
        public void Parse(byte[] data, Module module)
        {
            BufferReader reader;
            reader = new BufferReader(data);
            kind = (ValueKind)reader.ReadByte();
            if (((int)kind & 0x10) != 0)
            {
                // This read must come before the nibble dispatch, because it moves the reader past
                // the count.
                genericParameterCount = reader.ReadWord();
            }
            switch ((ValueKind)((int)kind & 0xF))
            {
                case (ValueKind)0:
                case (ValueKind)1:
                case ValueKind.Char:
                case (ValueKind)3:
                case ValueKind.Byte:
                case (ValueKind)5:
                case ValueKind.UInt:
                case ValueKind.Long:
                case (ValueKind)11:
                    {
                        uint count;
                        count = reader.ReadWord();
                        returnType = reader.ReadType(module);
                        // A count of zero gives an empty array, not null.
                        parameterTypes = new Type[count];
                        for (int i = 0; i < count; i += 1)
                        {
                            parameterTypes[i] = reader.ReadType(module);
                        }
                        break;
                    }
                // This layout reads no parameter list, so parameterTypes keeps its earlier value,
                // which is null on a new instance.
                case (ValueKind)6:
                    {
                        returnType = reader.ReadType(module);
                        break;
                    }
                // No return type is read here, so returnType keeps whatever it held before.
                case ValueKind.Int:
                case ValueKind.ULong:
                    {
                        uint count;
                        parameterTypes = new Type[count = reader.ReadWord()];
                        for (int i = 0; i < count; i += 1)
                        {
                            parameterTypes[i] = reader.ReadType(module);
                        }
                        break;
                    }
                default:
                    {
                        // Any low nibble not listed above stops parsing with this fixed HRESULT.
                        throw new COMException(null, unchecked((int)0x80131239));
                    }
            }
        }
    }

    private abstract partial class Operand
    {
        private int cachedHash;

        public abstract object GetValue();

        /// <summary>
        /// The default goes through the boxed value and Convert, so a negative or too-large value
        /// throws OverflowException. Boxer overrides this with a bitwise cast.
        /// </summary>
        public virtual ushort ToUInt16()
        {
            return Convert.ToUInt16(GetValue());
        }

        public abstract void SetValue(object value);

        public abstract Operand Clone();
    }

    /// <summary>
    /// Reads and writes go straight to one slot of a shared array, so clones and the array's owner
    /// all see the same element.
    /// </summary>
    private sealed class ArrayElementValue : MemberAccessor
    {
        private Array array;

        private int index;

        public override Type ReadType()
        {
            return array.GetType().GetElementType();
        }

        /// <summary>
        /// Converts the incoming value to the integer or char element type first. Array.SetValue
        /// refuses narrowing conversions, so storing a boxed int into a byte[] would throw without
        /// this step. Element types not listed here, such as bool, double or object, get the value
        /// unchanged.
        /// </summary>
        public override void SetValue(object value)
        {
            TypeCode typeCode;
            typeCode = Type.GetTypeCode(ReadType());
            switch (typeCode)
            {
                case TypeCode.Byte:
                    {
                        value = System.Convert.ToByte(value);
                        break;
                    }
                case TypeCode.SByte:
                    {
                        value = System.Convert.ToSByte(value);
                        break;
                    }
                case TypeCode.Char:
                    {
                        value = System.Convert.ToChar(value);
                        break;
                    }
                case TypeCode.Int16:
                    {
                        value = System.Convert.ToInt16(value);
                        break;
                    }
                case TypeCode.UInt16:
                    {
                        value = System.Convert.ToUInt16(value);
                        break;
                    }
                case TypeCode.Int32:
                    {
                        value = System.Convert.ToInt32(value);
                        break;
                    }
                case TypeCode.UInt32:
                    {
                        value = System.Convert.ToUInt32(value);
                        break;
                    }
                case TypeCode.Int64:
                    {
                        value = System.Convert.ToInt64(value);
                        break;
                    }
                case TypeCode.UInt64:
                    {
                        value = System.Convert.ToUInt64(value);
                        break;
                    }
            }
            // The index is used as a single-dimension index into the array.
            array.SetValue(value, index);
        }

        public override object GetValue()
        {
            return array.GetValue(index);
        }

        public override Operand Clone()
        {
            return new ArrayElementValue(array, index);
        }

        public ArrayElementValue(Array array, int index)
        {
            this.array = array;
            this.index = index;
        }
    }

    private sealed class FaultItem : NumericValue
    {
        private object item;

        /// <summary>
        /// Uses == on object, which compares references, so two separately boxed 5s give 0. Both
        /// null, or the same reference, sets 8. A null left with a non-null right sets 1, and any
        /// other pair gives 0. The flags come back wrapped in an IntValue.
        /// </summary>
        public static Operand CompareValues(Operand left, Operand right)
        {
            object leftValue;
            object rightValue;
            int result;
            leftValue = left.GetValue();
            rightValue = right.GetValue();
            result = 0;
            if (leftValue == rightValue)
            {
                result |= 8;
            }
            else if (leftValue == null)
            {
                result |= 1;
            }
            return new IntValue(result);
        }

        public override Operand Clone()
        {
            return new FaultItem(item);
        }

        public override void SetValue(object value)
        {
            item = value;
        }

        public override object GetValue()
        {
            return item;
        }

        public FaultItem(object value)
        {
            item = value;
        }
    }

    private sealed class EnumValue : NumericValue
    {
        private Enum enumValue;

        private Operand underlyingValue;

        public override ushort ToUInt16()
        {
            return underlyingValue.ToUInt16();
        }

        public override sbyte ReadSByte()
        {
            return underlyingValue.ReadSByte();
        }

        /// <summary>
        /// Widens the enum's underlying value by its type code. UInt64 is reinterpreted as long, so
        /// ulong.MaxValue becomes -1. UInt32 is cast to int in the same way, so 4294967295 becomes
        /// -1. Byte and UInt16 always fit. Any other type code throws InvalidOperationException.
        /// </summary>
        private static Operand WrapUnderlying(Enum value)
        {
            switch (value.GetTypeCode())
            {
                case TypeCode.UInt64:
                    {
                        return new LongValue((long)Convert.ToUInt64(value));
                    }
                case TypeCode.Byte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                    {
                        return new IntValue((int)Convert.ToUInt32(value));
                    }
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                    {
                        return new IntValue(Convert.ToInt32(value));
                    }
                case TypeCode.Int64:
                    {
                        return new LongValue(Convert.ToInt64(value));
                    }
            }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Null is rejected here, and the wrapper is built at once so that later reads need no
        /// checks.
        /// </summary>
        public EnumValue(Enum value)
        {
            if (value == null)
            {
                throw new ArgumentException();
            }
            enumValue = value;
            underlyingValue = WrapUnderlying(enumValue);
        }

        /// <summary>
        /// Pointer width picks the read: 32-bit processes use the 32-bit value and 64-bit processes
        /// use the 64-bit one.
        /// </summary>
        public override nuint ReadUIntPtr()
        {
            if (System.IntPtr.Size == 4)
            {
                return new System.UIntPtr(ReadUInt32());
            }
            return new System.UIntPtr(ReadUInt64());
        }

        /// <summary>
        /// The wrapper is rebuilt from the same enum instead of being shared.
        /// </summary>
        public override Operand Clone()
        {
            return new EnumValue(enumValue);
        }

        public override ulong ReadUInt64()
        {
            return underlyingValue.ReadUInt64();
        }

        public override uint ReadUInt32()
        {
            return underlyingValue.ReadUInt32();
        }

        public override byte ReadByte()
        {
            return underlyingValue.ReadByte();
        }

        public override double ReadDouble()
        {
            return underlyingValue.ReadDouble();
        }

        public override nint ReadIntPtr()
        {
            if (System.IntPtr.Size == 4)
            {
                return new System.IntPtr(ReadInt32());
            }
            return new System.IntPtr(ReadInt64());
        }

        public override Type ReadType()
        {
            return enumValue.GetType();
        }

        /// <summary>
        /// Any enum type is accepted, which also changes what ReadType returns. A non-enum value
        /// throws InvalidCastException at the cast. The underlying wrapper is rebuilt so that
        /// numeric reads follow the new value.
        /// </summary>
        public override void SetValue(object value)
        {
            if (value == null)
            {
                throw new ArgumentException();
            }
            enumValue = (Enum)value;
            underlyingValue = WrapUnderlying(enumValue);
        }

        public override float ReadSingle()
        {
            return underlyingValue.ReadSingle();
        }

        public override object GetValue()
        {
            return enumValue;
        }

        public override short ReadInt16()
        {
            return underlyingValue.ReadInt16();
        }

        public override int ReadInt32()
        {
            return underlyingValue.ReadInt32();
        }

        public override long ReadInt64()
        {
            return underlyingValue.ReadInt64();
        }
    }

    /// <summary>
    /// Holds a start and end offset pair together with the column entries found inside that range.
    /// </summary>
    private sealed class ElementRecord
    {
        private int startOffset;

        private int endOffset;

        private List<ColumnEntry> entries;

        public void AddEntry(byte kind, int start, int end)
        {
            ColumnEntry entry = new ColumnEntry(kind, start, end);
            entries.Add(entry);
        }

        public int StartOffset()
        {
            return startOffset;
        }

        public List<ColumnEntry> GetEntries()
        {
            return entries;
        }

        public int EndOffset()
        {
            return endOffset;
        }

        /// <summary>
        /// Sorts by start offset ascending, then by end offset descending, so an enclosing range
        /// comes before the ranges it contains. For example, (0,10) against (0,5) has equal starts,
        /// then 5.CompareTo(10) gives -1, so (0,10) sorts first. A null other counts as smaller.
        /// </summary>
        public int CompareRange(ElementRecord other)
        {
            int result;
            if (other == null)
            {
                return 1;
            }
            result = (startOffset.CompareTo(other.StartOffset()));
            if (result == 0)
            {
                result = (other.EndOffset().CompareTo(endOffset));
                if (result == 0)
                {
                    return 0;
                }
            }
            return result;
        }
    }

    private sealed class BooleanValue : Operand
    {
        private bool flag;

        /// <summary>
        /// Convert.ToBoolean treats any non-zero number as true, parses "True" and "False", throws
        /// FormatException for other strings, and turns null into false.
        /// </summary>
        public override void SetValue(object value)
        {
            flag = Convert.ToBoolean(value);
        }

        public override object GetValue()
        {
            return flag;
        }

        /// <summary>
        /// True maps to 1 and false to 0. ToNumericValue reuses this mapping.
        /// </summary>
        public override int ReadInt32()
        {
            if (flag)
            {
                return 1;
            }
            return 0;
        }

        public override Type ReadType()
        {
            return typeof(bool);
        }

        public override NumericValue ToNumericValue()
        {
            return new IntValue(ReadInt32());
        }

        public BooleanValue(bool value)
        {
            flag = value;
        }

        public override Operand Clone()
        {
            return new BooleanValue(flag);
        }
    }
}
