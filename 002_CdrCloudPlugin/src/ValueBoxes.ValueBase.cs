/*
 * Reads packed method-signature bytes into cached type information, and defines value boxes that
 * convert, forward or fence access to a stored value. CachedTypeInfo.ReadSignature wraps the
 * signature in a ByteBlock, reads a kind byte, optional packed flags, then types through ReadType,
 * keeping the result for the CallingConvention, ReturnType, IsSimpleKind and GetTypeArguments
 * queries. ValueBase fixes the GetValue/SetValue/Clone contract, and its WrapAs picks a concrete
 * box for a target type. ByteValue stores one byte. SyncValue forwards to an inner box with memory
 * fences, and ForwardValue forwards to one with no fences.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

public partial class ValueBoxes
{
    private sealed partial class ByteBlock
    {
        /// <summary>
        /// Decodes a big-endian variable-length number at the current position and advances past
        /// it. The top two bits of the first byte pick the width: 0x bytes give 1 byte with 7 value
        /// bits, 10 gives 2 bytes with 14 bits, and 11 gives 4 bytes. For example, 0x81 0x02 yields
        /// (1 &lt;&lt; 8) + 2 = 258 and advances by 2. There is no bounds check, so a value cut off
        /// by the end of the array throws IndexOutOfRangeException.
        /// </summary>
        public uint ReadPackedUInt()
        {
            byte first = data[length];
            uint result;
            if ((first & 0x80) == 0)
            {
                result = (uint)(first & 0x7F);
                length += 1;
            }
            else if ((first & 0x40) == 0)
            {
                result = (uint)(((first & 0x3F) << 8) + data[length + 1]);
                length += 2;
            }
            else
            {
                // Only the low five bits of the first byte are used here, so bit 0x20 is not part
                // of the value. For example, 0xC0 0x00 0x01 0x00 yields 256.
                result = (uint)(((first & 0x1F) << 24)
                                + (data[length + 1] << 16)
                                + (data[length + 2] << 8)
                                + data[length + 3]);
                length += 4;
            }
            return result;
        }

        /// <summary>
        /// Returns the byte at the current position, then moves one byte forward.
        /// </summary>
        public byte ReadByte()
        {
            return data[length++];
        }

        /// <summary>
        /// Keeps a reference to the caller's array rather than a copy, so later changes to that
        /// array are seen by reads.
        /// </summary>
        public ByteBlock(byte[] bytes)
        {
            data = bytes;
        }

        private enum ElementKind
        {
            Code26 = 26,
            Code23 = 23,
            Code14 = 14,
            Code1 = 1,
            Code27 = 27,
            Code10 = 10,
            Code24 = 24,
            Code20 = 20,
            Code11 = 11,
            Code7 = 7,
            Code3 = 3,
            Code2 = 2,
            Code31 = 31,
            Code29 = 29,
            Code32 = 32,
            Code15 = 15,
            Code6 = 6,
            Code69 = 69,
            Code8 = 8,
            Code12 = 12,
            Code28 = 28,
            Code0 = 0,
            Code25 = 25,
            Code18 = 18,
            Code22 = 22,
            Code65 = 65,
            Code4 = 4,
            Code17 = 17,
            Code16 = 16,
            Code5 = 5,
            Code19 = 19,
            Code9 = 9,
            Code30 = 30,
            Code21 = 21,
            Code13 = 13
        }
    }

    private sealed partial class ByteValue : ValueBase
    {
        private byte value;

        /// <summary>
        /// Widens the byte to int and returns it in a new Int32Value, so later writes to this box
        /// do not reach the result.
        /// </summary>
        public override MethodHandleAccessor AsMethodRef()
        {
            int input = ToInt32();
            return new Int32Value(input);
        }

        public override void SetValue(object newValue)
        {
            // Convert.ToByte throws OverflowException for numbers outside 0..255, such as 256, and
            // turns null into 0.
            value = Convert.ToByte(newValue);
        }

        public override ushort ToUInt16()
        {
            return value;
        }

        public override int ToInt32()
        {
            return value;
        }

        public override uint AsUInt32()
        {
            return value;
        }

        public override object GetValue()
        {
            return value;
        }

        public override byte AsByte()
        {
            return value;
        }

        public override sbyte AsSByte()
        {
            // Reinterprets the bits in the default unchecked context, so a stored 200 comes back
            // as -56.
            return (sbyte)value;
        }

        public override ValueBase Clone()
        {
            return new ByteValue(value);
        }

        /// <summary>
        /// Truncates any source to its low byte in a new Int32Value and records in the new position
        /// flags whether information was lost. When bit 0x20 of the source position is set, the
        /// allowed range is 0..255, otherwise 0..127. For example, raw 0x80 with 0x20 set gives 128
        /// and no flag, while raw 0x1FF without it gives 255 and flag 0x40. The returned position
        /// holds only 0x40 or 0, so bit 0x20 is not carried over.
        /// </summary>
        public static ValueBase NormalizeValue(ValueBase source)
        {
            ulong raw = source.AsUInt64();
            int flags = 0;
            if ((source.GetPosition() & 0x20) != 0)
            {
                if (raw > 0xFF)
                {
                    flags |= 0x40;
                }
            }
            else if (raw > 0x7F)
            {
                flags |= 0x40;
            }
            source = new Int32Value((byte)raw);
            source.SetPosition(flags);
            return source;
        }

        public override short ToInt16()
        {
            return value;
        }
    }

    /// <summary>
    /// Delegates each call to the inner box. Reads fetch the value first and then issue a full
    /// fence, and writes issue the fence first and then store. AsBoolean and AsType forward with no
    /// fence.
    /// </summary>
    private sealed class SyncValue : MethodHandleAccessor
    {
        private ValueBase inner;

        public override bool AsBoolean()
        {
            return inner.AsBoolean();
        }

        public override float AsFloat()
        {
            float result = inner.AsFloat();
            Thread.MemoryBarrier();
            return result;
        }

        public override Type AsType()
        {
            return inner.AsType();
        }

        public override void SetField(FieldInfo field, object value)
        {
            Thread.MemoryBarrier();
            inner.SetField(field, value);
        }

        public override byte AsByte()
        {
            byte result = inner.AsByte();
            Thread.MemoryBarrier();
            return result;
        }

        public override uint AsUInt32()
        {
            uint result = inner.AsUInt32();
            Thread.MemoryBarrier();
            return result;
        }

        public override ulong AsUInt64()
        {
            ulong result = inner.AsUInt64();
            Thread.MemoryBarrier();
            return result;
        }

        public override void SetValue(object value)
        {
            Thread.MemoryBarrier();
            inner.SetValue(value);
        }

        public override object GetField(FieldInfo field)
        {
            object result = inner.GetField(field);
            Thread.MemoryBarrier();
            return result;
        }

        public override int ToInt32()
        {
            int result = inner.ToInt32();
            Thread.MemoryBarrier();
            return result;
        }

        public override sbyte AsSByte()
        {
            sbyte result = inner.AsSByte();
            Thread.MemoryBarrier();
            return result;
        }

        public override object GetValue()
        {
            object result = inner.GetValue();
            Thread.MemoryBarrier();
            return result;
        }

        public override ValueBase Clone()
        {
            // This box cannot be copied, so any caller that clones values must never reach a
            // SyncValue.
            throw new InvalidOperationException();
        }

        public override bool ToBoolean()
        {
            bool result = inner.ToBoolean();
            Thread.MemoryBarrier();
            return result;
        }

        public override ushort ToUInt16()
        {
            ushort result = inner.ToUInt16();
            Thread.MemoryBarrier();
            return result;
        }

        public override short ToInt16()
        {
            short result = inner.ToInt16();
            Thread.MemoryBarrier();
            return result;
        }

        public override long ToInt64()
        {
            long result = inner.ToInt64();
            Thread.MemoryBarrier();
            return result;
        }

        public override double AsDouble()
        {
            double result = inner.AsDouble();
            Thread.MemoryBarrier();
            return result;
        }
    }

    private sealed partial class ForwardValue : FieldCellBase
    {
        private ValueBase inner;

        public override void SetValue(object value)
        {
            inner.SetValue(value);
        }

        public override Type AsType()
        {
            return inner.AsType();
        }

        public override object GetValue()
        {
            return inner.GetValue();
        }

        public override void SetField(FieldInfo field, object value)
        {
            inner.SetField(field, value);
        }

        public override ValueBase Clone()
        {
            // The copy shares the same inner box, so writes through either instance reach one
            // target.
            return new ForwardValue(inner);
        }

        public override object GetField(FieldInfo field)
        {
            return inner.GetField(field);
        }
    }

    /// <summary>
    /// Holds the parsed form of one signature. ReadSignature must run before the getters mean
    /// anything, because until then the type and array fields stay null.
    /// </summary>
    private sealed class CachedTypeInfo
    {
        private Type resolvedType;

        private uint flags;

        private Type[] typeArguments;

        private SizeCode kind;

        public void ReadSignature(byte[] signature, Module module)
        {
            ByteBlock block = new ByteBlock(signature);
            // The low nibble of the kind byte selects the layout below. Bit 0x10 says a packed
            // flags value follows immediately.
            kind = (SizeCode)block.ReadByte();
            if (((int)kind & 0x10) != 0)
            {
                flags = block.ReadPackedUInt();
            }

            // Layouts 0–5, 8, 9 and 11 hold a count, a return type, then that many argument types.
            // Layout 6 holds one type and leaves typeArguments null. Layouts 7 and 10 hold only
            // counted types and leave resolvedType null. For example, 0x12 0x05 0x01 reads flags
            // 5, then count 1, then a return type and one argument type. Any other nibble throws a
            // COMException carrying the fixed HRESULT.
            switch ((int)kind & 0x0F)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 8:
                case 9:
                case 11:
                    {
                        uint count = block.ReadPackedUInt();
                        resolvedType = block.ReadType(module);
                        typeArguments = new Type[count];
                        for (int i = 0; i < count; i++)
                        {
                            typeArguments[i] = block.ReadType(module);
                        }
                        return;
                    }
                case 6:
                    resolvedType = block.ReadType(module);
                    return;
                case 7:
                case 10:
                    {
                        uint count = block.ReadPackedUInt();
                        typeArguments = new Type[count];
                        for (int i = 0; i < count; i++)
                        {
                            typeArguments[i] = block.ReadType(module);
                        }
                        return;
                    }
                default:
                    throw new COMException(null, unchecked((int)0x80131239));
            }
        }

        public CallingConvention CallingConvention
        {
            get
            {
                // Only the low nibble counts, so the flags bit 0x10 never changes the result.
                // Nibble 0 and every nibble above 4 map to Winapi.
                switch ((int)kind & 0x0F)
                {
                    case 1:
                        return CallingConvention.Cdecl;
                    case 2:
                        return CallingConvention.StdCall;
                    case 3:
                        return CallingConvention.ThisCall;
                    case 4:
                        return CallingConvention.FastCall;
                    default:
                        return CallingConvention.Winapi;
                }
            }
        }

        public Type ReturnType
        {
            get
            {
                return resolvedType;
            }
        }

        public bool IsSimpleKind
        {
            get
            {
                // Matches the first parsing layout except for nibble 8, which does read a return
                // type but reports false here.
                switch ((int)kind & 0x0F)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 9:
                    case 11:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Returns the cached array itself, so a caller that writes into it changes this instance.
        /// The result is null for layout 6.
        /// </summary>
        public Type[] GetTypeArguments()
        {
            return typeArguments;
        }
    }

    private abstract partial class ValueBase
    {
        private int depth;

        public abstract object GetValue();

        public abstract void SetValue(object value);

        public abstract ValueBase Clone();

        /// <summary>
        /// Builds a new box of the class that matches the target type from this box's current
        /// value. Enums are checked first because Type.GetTypeCode reports an enum's underlying
        /// integer code, so without this check they would become plain integer boxes. Types the
        /// switch does not handle fall through in order: IntPtr and UIntPtr, then other value types
        /// such as decimal or structs, then pointers, and finally reference types including string.
        /// </summary>
        public unsafe ValueBase WrapAs(Type type)
        {
            if (type.IsEnum)
            {
                object value = GetValue();
                // A raw number such as 3 is turned into the matching enum member, and a value that
                // is already an Enum is passed as is. A null value reaches the cast and is wrapped
                // as null.
                if (value != null && !(value is Enum))
                {
                    value = Enum.ToObject(type, value);
                }
                return new EnumBox((Enum)value);
            }

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return new BoolValue(ToBoolean());
                case TypeCode.Char:
                    return new CharValue(AsChar());
                case TypeCode.SByte:
                    return new UnaryOperators(AsSByte());
                case TypeCode.Byte:
                    return new ByteValue(AsByte());
                case TypeCode.Int16:
                    return new Int16Value(ToInt16());
                case TypeCode.UInt16:
                    return new UInt16Value(ToUInt16());
                case TypeCode.Int32:
                    return new Int32Value(ToInt32());
                case TypeCode.UInt32:
                    return new ReferenceOps(AsUInt32());
                case TypeCode.Int64:
                    return new ArithmeticFallback(ToInt64());
                case TypeCode.UInt64:
                    return new UInt64Value(AsUInt64());
                case TypeCode.Single:
                    return new OperationBuilder(AsFloat());
                case TypeCode.Double:
                    return new Constant(AsDouble());
            }

            if (type == typeof(IntPtr))
            {
                return new ArrayOps(ToIntPtr());
            }

            if (type == typeof(UIntPtr))
            {
                return new ConversionOperand(ToUIntPtr());
            }

            if (type.IsValueType)
            {
                return new HandleValue(GetValue());
            }

            // Pointer types are not value types, so they reach this check. The address is re-boxed
            // as a System.Reflection.Pointer of the requested type.
            if (type.IsPointer)
            {
                IntPtr pointer = ToIntPtr();
                return new ReferenceValue(Pointer.Box(pointer.ToPointer(), type), type);
            }

            return new ObjectBox(GetValue());
        }

        /// <summary>
        /// The default conversions go through the boxed GetValue result with Convert, so null gives
        /// false or 0, and values out of range throw OverflowException. Subclasses such as
        /// ByteValue override these to skip boxing.
        /// </summary>
        public virtual bool ToBoolean()
        {
            return Convert.ToBoolean(GetValue());
        }

        public virtual int ToInt32()
        {
            return Convert.ToInt32(GetValue());
        }

        public virtual long ToInt64()
        {
            return Convert.ToInt64(GetValue());
        }

        public virtual ushort ToUInt16()
        {
            return Convert.ToUInt16(GetValue());
        }
    }
}
