/*
 * Implements value cells for a stack-based IL evaluator, plus a little signature parsing.
 * MarshalSignature.ReadSignature uses BlobReader to walk a signature blob. The kind byte is read
 * first, then an optional compressed flags value, then types chosen by the kind's low four bits.
 * ArrayElementAccessor reads and writes one slot of a live Array. ByteValue and CharValue wrap one
 * primitive and widen or narrow it on request. ArrayValue holds a float and provides static
 * arithmetic and comparison helpers that return new cells, so operands are never changed in place.
 */
using System;
using System.Runtime.InteropServices;

public partial class ILRewriter
{
    private sealed partial class MarshalSignature
    {
        /// <summary>
        /// Reads one signature from the start of the blob; the reader's position moves forward with
        /// each read, so field order in the blob must match the order of reads here.
        /// </summary>
        public void ReadSignature(byte[] signature, System.Reflection.Module module)
        {
            ILRewriter.BlobReader reader = new ILRewriter.BlobReader(signature);
            this.elementKind = (ILRewriter.ElementType)reader.ReadByte();
            // Bit 0x10 of the kind byte means a compressed flags value comes before the rest;
            // without it, flags keeps whatever value it already had.
            if (((int)this.elementKind & 0x10) != 0)
            {
                this.flags = reader.ReadCompressedUInt();
            }
            // Only the low nibble picks the layout, so the 0x10 bit tested above does not change
            // which case runs.
            switch ((int)this.elementKind & 0x0F)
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
                    // These kinds store a count, then one element type, then count parameter
                    // types; for example count 2 reads three types in total.
                    uint count = reader.ReadCompressedUInt();
                    this.elementType = reader.ReadType(module);
                    this.parameterTypes = new Type[(int)count];
                    for (int i = 0; i < count; i++)
                    {
                        this.parameterTypes[i] = reader.ReadType(module);
                    }
                    return;
                }
                // This kind carries only an element type, so parameterTypes is left as it was.
                case 6:
                    this.elementType = reader.ReadType(module);
                    return;
                // These kinds list parameter types with no leading element type, so elementType is
                // not updated.
                case 7:
                case 10:
                {
                    uint count = reader.ReadCompressedUInt();
                    this.parameterTypes = new Type[(int)count];
                    for (int i = 0; i < count; i++)
                    {
                        this.parameterTypes[i] = reader.ReadType(module);
                    }
                    return;
                }
                default:
                    // Low-nibble values 12 to 15 are rejected with a COMException carrying a fixed
                    // HRESULT and no message.
                    throw new COMException(null, unchecked((int)0x80131239));
            }
        }

        /// <summary>
        /// Returns the field itself, so callers share the array; after a case-6 read it still holds
        /// what an earlier read left.
        /// </summary>
        public Type[] GetTypeArguments()
        {
            return this.parameterTypes;
        }
    }

    private sealed partial class ArrayElementAccessor : ILRewriter.ArrayElementBase
    {
        /// <summary>
        /// Together with targetArray this names one slot; Copy makes a new accessor on the same
        /// array, so copies read and write the same storage.
        /// </summary>
        private int elementIndex;

        private Array targetArray;

        public override Type GetValueType()
        {
            return this.targetArray.GetType().GetElementType();
        }

        /// <summary>
        /// Array.SetValue rejects a boxed value of a different integral type, such as an int going
        /// into a byte[], so integral targets are converted first. Convert throws OverflowException
        /// when the value is out of range, so 300 into a byte[] fails. Other element types, such as
        /// float, bool or references, are stored without conversion.
        /// </summary>
        public override void SetRawValue(object value)
        {
            switch (Type.GetTypeCode(this.GetValueType()))
            {
                case TypeCode.Char:
                    value = System.Convert.ToChar(value);
                    break;
                case TypeCode.SByte:
                    value = System.Convert.ToSByte(value);
                    break;
                case TypeCode.Byte:
                    value = System.Convert.ToByte(value);
                    break;
                case TypeCode.Int16:
                    value = System.Convert.ToInt16(value);
                    break;
                case TypeCode.UInt16:
                    value = System.Convert.ToUInt16(value);
                    break;
                case TypeCode.Int32:
                    value = System.Convert.ToInt32(value);
                    break;
                case TypeCode.UInt32:
                    value = System.Convert.ToUInt32(value);
                    break;
                case TypeCode.Int64:
                    value = System.Convert.ToInt64(value);
                    break;
                case TypeCode.UInt64:
                    value = System.Convert.ToUInt64(value);
                    break;
            }
            this.targetArray.SetValue(value, this.elementIndex);
        }

        public override ILRewriter.StackValue Copy()
        {
            return new ILRewriter.ArrayElementAccessor(this.targetArray, this.elementIndex);
        }

        public override object GetRawValue()
        {
            return this.targetArray.GetValue(this.elementIndex);
        }
    }

    private sealed partial class ByteValue : ILRewriter.StackValue
    {
        private byte byteValue;

        /// <summary>
        /// An unchecked narrowing: 200 becomes -56.
        /// </summary>
        public override sbyte ToSByte()
        {
            return (sbyte)this.byteValue;
        }

        public override ushort ToUInt16()
        {
            return this.byteValue;
        }

        public override uint ToUInt32()
        {
            return this.byteValue;
        }

        public override object GetRawValue()
        {
            return this.byteValue;
        }

        /// <summary>
        /// Builds an IntValue from the low byte of a number and records whether the full value fit.
        /// Bit 1 of the source's flags selects the range: with it set, values up to 255 fit;
        /// without it, the limit is 127. Numbers above the limit set bit 4 on the result. Negative
        /// inputs become very large ulongs, so they also set bit 4. For example, 200 without bit 1
        /// gives 200 with flags 4, and 300 with bit 1 gives 44 with flags 4.
        /// </summary>
        public static ILRewriter.StackValue FromNumber(ILRewriter.StackValue value)
        {
            ulong number = value.ToUInt64();
            int flags = 0;
            if ((value.GetInt32() & 1) != 0)
            {
                if (number > 255UL)
                {
                    flags |= 4;
                }
            }
            else if (number > 127UL)
            {
                flags |= 4;
            }
            ILRewriter.StackValue result = new ILRewriter.IntValue((byte)number);
            result.SetInt32(flags);
            return result;
        }

        /// <summary>
        /// Promotes to an IntValue, zero-extending the byte.
        /// </summary>
        public override ILRewriter.CellBase ToNumeric()
        {
            return new ILRewriter.IntValue(this.ToInt32());
        }

        public override ILRewriter.StackValue Copy()
        {
            return new ILRewriter.ByteValue(this.byteValue);
        }

        public override short ToInt16()
        {
            return (short)this.byteValue;
        }

        public override void SetRawValue(object value)
        {
            this.byteValue = System.Convert.ToByte(value);
        }

        public override int ToInt32()
        {
            return (int)this.byteValue;
        }

        public override byte ToByte()
        {
            return this.byteValue;
        }
    }

    private sealed class CharValue : ILRewriter.StackValue
    {
        private char charValue;

        public override short ToInt16()
        {
            return (short)this.charValue;
        }

        public override ILRewriter.CellBase ToNumeric()
        {
            return new ILRewriter.IntValue(this.ToInt32());
        }

        public override Type GetValueType()
        {
            return typeof(char);
        }

        public override ushort ToUInt16()
        {
            return (ushort)this.charValue;
        }

        public override ILRewriter.StackValue Copy()
        {
            return new ILRewriter.CharValue(this.charValue);
        }

        public override uint ToUInt32()
        {
            return (uint)this.charValue;
        }

        public override void SetRawValue(object value)
        {
            this.charValue = System.Convert.ToChar(value);
        }

        public override byte ToByte()
        {
            return (byte)this.charValue;
        }

        public override sbyte ToSByte()
        {
            return (sbyte)this.charValue;
        }

        public override int ToInt32()
        {
            return (int)this.charValue;
        }

        public override object GetRawValue()
        {
            return this.charValue;
        }

        public CharValue(char value)
        {
            this.charValue = value;
        }
    }

    private sealed class ArrayValue : ILRewriter.CellBase
    {
        /// <summary>
        /// All conversions below are C# casts from float: fractions are truncated toward zero, and
        /// out-of-range or NaN results are not checked.
        /// </summary>
        private float floatValue;

        public override void SetRawValue(object value)
        {
            this.floatValue = System.Convert.ToSingle(value);
        }

        public override Type GetValueType()
        {
            return typeof(float);
        }

        public override ulong ToUInt64()
        {
            return (ulong)this.floatValue;
        }

        /// <summary>
        /// Float division never throws: 1/0 gives infinity and 0/0 gives NaN. FloatDivide below
        /// computes the same thing.
        /// </summary>
        public static ILRewriter.StackValue Divide(ILRewriter.StackValue left, ILRewriter.StackValue right)
        {
            float dividend = left.ToSingle();
            float divisor = right.ToSingle();
            return new ILRewriter.ArrayValue(dividend / divisor);
        }

        public override long ToInt64()
        {
            return (long)this.floatValue;
        }

        public override short ToInt16()
        {
            return (short)this.floatValue;
        }

        public override int ToInt32()
        {
            return (int)this.floatValue;
        }

        /// <summary>
        /// Returns a bit set instead of a bool: 64 when equal, 8 when left is less, and 0 when
        /// greater. If either side is NaN, both tests fail and the result is also 0. For example,
        /// 1f and 2f give 8, and 2f and 2f give 64.
        /// </summary>
        public static ILRewriter.StackValue CompareValues(ILRewriter.StackValue left, ILRewriter.StackValue right)
        {
            float leftValue = left.ToSingle();
            float rightValue = right.ToSingle();
            int result = 0;
            if (leftValue == rightValue)
            {
                result |= 64;
            }
            else if (leftValue < rightValue)
            {
                result |= 8;
            }
            return new ILRewriter.IntValue(result);
        }

        public static ILRewriter.StackValue FromValue(ILRewriter.StackValue value)
        {
            return new ILRewriter.ArrayValue(value.ToSingle());
        }

        public override sbyte ToSByte()
        {
            return (sbyte)this.floatValue;
        }

        /// <summary>
        /// Bit 1 of the source's flags chooses the interpretation. When it is clear, the 64 bits
        /// are read as a signed long, so ulong.MaxValue becomes -1f. When it is set, they are read
        /// as unsigned, which gives about 1.8e19.
        /// </summary>
        public static ILRewriter.StackValue FromUInt64(ILRewriter.StackValue value)
        {
            ulong number = value.ToUInt64();
            float result;
            if ((value.GetInt32() & 1) == 0)
            {
                result = (long)number;
            }
            else
            {
                result = (float)number;
            }
            return new ILRewriter.ArrayValue(result);
        }

        public override nuint ToNativeUInt()
        {
            ulong result;
            // On a 32-bit process the float is first truncated to uint, so the pointer width
            // matches the platform.
            if (System.IntPtr.Size != 4)
            {
                result = (ulong)this.floatValue;
            }
            else
            {
                result = (uint)this.floatValue;
            }
            return new System.UIntPtr(result);
        }

        public override object GetRawValue()
        {
            return this.floatValue;
        }

        public override ILRewriter.StackValue Copy()
        {
            return new ILRewriter.ArrayValue(this.floatValue);
        }

        public override byte ToByte()
        {
            return (byte)this.floatValue;
        }

        public override uint ToUInt32()
        {
            return (uint)this.floatValue;
        }

        public override ushort ToUInt16()
        {
            return (ushort)this.floatValue;
        }

        /// <summary>
        /// Negating 0f gives -0f, which keeps the float sign bit.
        /// </summary>
        public static ILRewriter.StackValue Negate(ILRewriter.StackValue value)
        {
            float negated = -value.ToSingle();
            return new ILRewriter.ArrayValue(negated);
        }

        public override float ToSingle()
        {
            return this.floatValue;
        }

        public static ILRewriter.StackValue FloatDivide(ILRewriter.StackValue left, ILRewriter.StackValue right)
        {
            float dividend = left.ToSingle();
            float divisor = right.ToSingle();
            return new ILRewriter.ArrayValue(dividend / divisor);
        }

        /// <summary>
        /// Goes through ushort, so the value wraps to 16 bits like a char conversion.
        /// </summary>
        public override char ToChar()
        {
            return (char)(ushort)this.floatValue;
        }

        public static ILRewriter.StackValue Add(ILRewriter.StackValue left, ILRewriter.StackValue right)
        {
            float first = left.ToSingle();
            float second = right.ToSingle();
            return new ILRewriter.ArrayValue(first + second);
        }

        /// <summary>
        /// Any nonzero value, including NaN, gives true; only 0f and -0f give false.
        /// </summary>
        public override bool ToBoolean()
        {
            return System.Convert.ToBoolean(this.floatValue);
        }

        public override double ToDouble()
        {
            return this.floatValue;
        }

        /// <summary>
        /// C# float remainder keeps the dividend's sign: -5 % 3 gives -2, and x % 0 gives NaN.
        /// </summary>
        public static ILRewriter.StackValue Remainder(ILRewriter.StackValue left, ILRewriter.StackValue right)
        {
            float dividend = left.ToSingle();
            float divisor = right.ToSingle();
            return new ILRewriter.ArrayValue(dividend % divisor);
        }

        /// <summary>
        /// Mirrors ToNativeUInt: on 32-bit processes the value is truncated to int before it is
        /// widened into the pointer.
        /// </summary>
        public override nint ToNativeInt()
        {
            long result;
            if (System.IntPtr.Size != 4)
            {
                result = (long)this.floatValue;
            }
            else
            {
                result = (int)this.floatValue;
            }
            return new System.IntPtr(result);
        }

        public ArrayValue(float value)
        {
            this.floatValue = value;
        }
    }

    private sealed partial class BlobReader
    {
        /// <summary>
        /// Index of the next unread byte in data; each read moves it forward by the number of bytes
        /// consumed.
        /// </summary>
        private int position;

        private byte[] data;

        /// <summary>
        /// Decodes the ECMA-335 compressed unsigned integer, whose leading bits give the length. A
        /// first byte with the top bit clear is a 1-byte value from 0 to 127. With the top bits 10,
        /// it is 2 bytes: 0x81 0x23 gives (0x01 &lt;&lt; 8) + 0x23 = 291. Otherwise 4 bytes are
        /// read, using the low five bits of the first byte. Reading past the end of data throws
        /// IndexOutOfRangeException.
        /// </summary>
        public uint ReadCompressedUInt()
        {
            byte first = this.data[this.position];
            uint result;
            if ((first & 0x80) == 0)
            {
                result = (uint)(first & 0x7F);
                this.position += 1;
            }
            else if ((first & 0x40) == 0)
            {
                result = (uint)(((first & 0x3F) << 8) + this.data[this.position + 1]);
                this.position += 2;
            }
            else
            {
                result = (uint)(((first & 0x1F) << 24)
                    + (this.data[this.position + 1] << 16)
                    + (this.data[this.position + 2] << 8)
                    + this.data[this.position + 3]);
                this.position += 4;
            }
            return result;
        }

        public byte ReadByte()
        {
            // The position moves forward before the return, so the next read starts at the
            // following byte.
            int index = this.position;
            this.position = index + 1;
            return this.data[index];
        }
    }
}
