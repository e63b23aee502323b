/*
 * Wraps interpreter stack values of several kinds: typed reads and writes at an unmanaged address,
 * a reflected field whose object holds an integer cursor, boxed bool and double scalars, a reader
 * for variable-length integers in a byte array, and a record of kind/start/length segments with a
 * rank. PointerAccessor does all its memory access through Marshal on its address and targetType,
 * and converts float and double bit patterns with BitConverter. DoubleValue turns a double into a
 * 64-bit integer value and reports out-of-range input through an overflow flag. HandlerInfo
 * instances order themselves by rank, then by position in reverse.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class Interpreter
{
    private sealed partial class PointerAccessor : ElementBase
    {
        public override object GetObject()
        {
            // Char goes to the switch, because the marshaler would read it as a one-byte ANSI
            // character.
            if (targetType.IsValueType && targetType != typeof(char))
            {
                // The marshaler copies a value of targetType from address, and the result is
                // returned boxed.
                return Marshal.PtrToStructure(address, targetType);
            }
            switch (Type.GetTypeCode(targetType))
            {
                case TypeCode.Char:
                    // A char is read as one 16-bit UTF-16 code unit.
                    return (char)Marshal.ReadInt16(address);
                case TypeCode.SByte:
                    return (sbyte)Marshal.ReadByte(address);
                case TypeCode.Byte:
                    return Marshal.ReadByte(address);
                case TypeCode.Int16:
                    return Marshal.ReadInt16(address);
                case TypeCode.UInt16:
                    return (ushort)Marshal.ReadInt16(address);
                case TypeCode.Int32:
                    return Marshal.ReadInt32(address);
                case TypeCode.UInt32:
                    return (uint)Marshal.ReadInt32(address);
                case TypeCode.Int64:
                    return Marshal.ReadInt64(address);
                case TypeCode.UInt64:
                    return (ulong)Marshal.ReadInt64(address);
                case TypeCode.Single:
                    // The 32 raw bits are reinterpreted rather than converted: bits 0x3F800000
                    // give 1.0f. GetBytes and ToSingle use the same machine byte order, so the
                    // round trip keeps the bits.
                    return BitConverter.ToSingle(BitConverter.GetBytes(Marshal.ReadInt32(address)), 0);
                case TypeCode.Double:
                    return BitConverter.ToDouble(BitConverter.GetBytes(Marshal.ReadInt64(address)), 0);
            }
            // Any type code not listed above, such as String or Object, ends here.
            throw new ArgumentException();
        }

        public override sbyte ToSByte()
        {
            // The byte is reinterpreted as signed, so 0xFF gives -1.
            return (sbyte)Marshal.ReadByte(address);
        }

        public override UIntPtr ToUIntPtr()
        {
            long value;
            // The read width follows the process pointer size. On 32-bit, casting to uint
            // zero-extends, so 0xFFFFFFFF becomes 4294967295 and not -1.
            if (IntPtr.Size != 4)
            {
                value = Marshal.ReadInt64(address);
            }
            else
            {
                value = (uint)Marshal.ReadInt32(address);
            }
            return new UIntPtr((ulong)value);
        }

        public override char ToChar()
        {
            return (char)Marshal.ReadInt16(address);
        }

        public override uint ToUInt32()
        {
            return (uint)Marshal.ReadInt32(address);
        }

        public override byte ToByte()
        {
            return Marshal.ReadByte(address);
        }

        public override short ToInt16()
        {
            return Marshal.ReadInt16(address);
        }

        public override double ToDouble()
        {
            return BitConverter.ToDouble(BitConverter.GetBytes(Marshal.ReadInt64(address)), 0);
        }

        public override long ToInt64()
        {
            return Marshal.ReadInt64(address);
        }

        public override ulong ToUInt64()
        {
            return (ulong)Marshal.ReadInt64(address);
        }

        public override int ToInt32()
        {
            return Marshal.ReadInt32(address);
        }

        public override ushort ToUInt16()
        {
            return (ushort)Marshal.ReadInt16(address);
        }

        public override void SetObject(object value)
        {
            // A null value is rejected before any memory is touched.
            if (value == null)
            {
                throw new ArgumentException();
            }
            if (targetType.IsValueType && targetType != typeof(char))
            {
                // Passing false means any old content at address is overwritten without first
                // being freed.
                Marshal.StructureToPtr(value, address, false);
                return;
            }
            // The switch keys on the runtime type of value, so the number of bytes written follows
            // it: a long writes 8 bytes.
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Char:
                    Marshal.WriteInt16(address, Convert.ToChar(value));
                    return;
                case TypeCode.SByte:
                    Marshal.WriteByte(address, (byte)Convert.ToSByte(value));
                    return;
                case TypeCode.Byte:
                    Marshal.WriteByte(address, Convert.ToByte(value));
                    return;
                case TypeCode.Int16:
                    Marshal.WriteInt16(address, Convert.ToInt16(value));
                    return;
                case TypeCode.UInt16:
                    // Unsigned values are written through a same-width signed cast that keeps the
                    // bit pattern: 65535 becomes (short)-1, which is the same two bytes.
                    Marshal.WriteInt16(address, (short)Convert.ToUInt16(value));
                    return;
                case TypeCode.Int32:
                    Marshal.WriteInt32(address, Convert.ToInt32(value));
                    return;
                case TypeCode.UInt32:
                    Marshal.WriteInt32(address, (int)Convert.ToUInt32(value));
                    return;
                case TypeCode.Int64:
                    Marshal.WriteInt64(address, Convert.ToInt64(value));
                    return;
                case TypeCode.UInt64:
                    Marshal.WriteInt64(address, (long)Convert.ToUInt64(value));
                    return;
                case TypeCode.Single:
                    // The float is stored as its raw 32-bit pattern, mirroring the read in
                    // GetObject.
                    Marshal.WriteInt32(address, BitConverter.ToInt32(BitConverter.GetBytes(Convert.ToSingle(value)), 0));
                    return;
                case TypeCode.Double:
                    Marshal.WriteInt64(address, BitConverter.ToInt64(BitConverter.GetBytes(Convert.ToDouble(value)), 0));
                    return;
            }
            throw new ArgumentException();
        }

        public override IntPtr ToIntPtr()
        {
            long value;
            if (IntPtr.Size == 4)
            {
                // Unlike ToUIntPtr, this sign-extends on 32-bit, so 0xFFFFFFFF gives an IntPtr of
                // -1.
                value = Marshal.ReadInt32(address);
            }
            else
            {
                value = Marshal.ReadInt64(address);
            }
            return new IntPtr(value);
        }

        public override float ToSingle()
        {
            byte[] array = BitConverter.GetBytes(Marshal.ReadInt32(address));
            return BitConverter.ToSingle(array, 0);
        }
    }

    /// <summary>
    /// Holds a list of segments together with a rank and a position. The list is not created in the
    /// constructor code shown, so Append needs segments to be assigned already.
    /// </summary>
    private sealed class HandlerInfo
    {
        private int position;
        private List<HandlerEntry> segments;
        private int rank;

        public void Append(byte kind, int start, int length)
        {
            segments.Add(new HandlerEntry(kind, start, length));
        }

        public int GetPosition()
        {
            return position;
        }

        /// <summary>
        /// Any instance sorts after null. A higher rank sorts later. On a rank tie the position
        /// comparison is reversed, so the larger position sorts first: with positions 3 and 7, this
        /// gives 7.CompareTo(3) = 1, and the instance at 3 sorts after the one at 7.
        /// </summary>
        public int CompareTo(HandlerInfo other)
        {
            if (other == null)
            {
                return 1;
            }
            int result = rank.CompareTo(other.GetRank());
            if (result == 0)
            {
                result = other.GetPosition().CompareTo(position);
            }
            return result;
        }

        public int GetRank()
        {
            return rank;
        }

        public List<HandlerEntry> GetSegments()
        {
            return segments;
        }
    }

    /// <summary>
    /// Exposes a field holding a CursorBase as an int stack value. Each read and write goes through
    /// the object currently stored in the field.
    /// </summary>
    private sealed class FieldAccessor : ElementBase
    {
        private object target;
        private FieldInfo field;

        public override Type ToType()
        {
            return typeof(int);
        }

        public override object GetObject()
        {
            // The field is read afresh on every call, so a later reassignment of the field is
            // seen. A field holding something other than a CursorBase throws InvalidCastException
            // here.
            return ((CursorBase)field.GetValue(target)).GetCursor();
        }

        /// <summary>
        /// The value is unboxed as int, so a boxed long or short throws InvalidCastException
        /// instead of converting.
        /// </summary>
        public override void SetObject(object value)
        {
            ((CursorBase)field.GetValue(target)).SetCursor((int)value);
        }

        public override StackValue Clone()
        {
            // The clone refers to the same target instance and field, so writes through either
            // accessor affect the same cursor.
            return new FieldAccessor(field, target);
        }

        public FieldAccessor(FieldInfo field, object target)
        {
            this.field = field;
            this.target = target;
        }
    }

    private sealed class BitReader
    {
        private int cursor;
        private byte[] data;

        public byte ReadByte()
        {
            return data[cursor++];
        }

        /// <summary>
        /// The top bits of the first byte pick the encoded length. 0xxxxxxx is one byte holding 7
        /// bits. 10xxxxxx is two bytes holding 14 bits. 11xxxxxx is four bytes, taking the low 5
        /// bits of the first byte plus 24 more. For example 0x81 0x02 reads as (1 &lt;&lt; 8) + 2 =
        /// 258, and cursor moves by 2. There is no bounds check, so reading past the data throws
        /// IndexOutOfRangeException.
        /// </summary>
        public uint ReadBits()
        {
            uint value;
            byte first = data[cursor];
            if ((first & 0x80) == 0)
            {
                value = (uint)(first & 0x7F);
                cursor += 1;
            }
            else if ((first & 0x40) == 0)
            {
                value = (uint)(((data[cursor] & 0x3F) << 8) + data[cursor + 1]);
                cursor += 2;
            }
            else
            {
                // The mask 0x1F also drops bit 0x20 of the first byte, so the four-byte form
                // carries at most 29 bits, big-endian.
                value = (uint)(((data[cursor] & 0x1F) << 24)
                    + (data[cursor + 1] << 16)
                    + (data[cursor + 2] << 8)
                    + data[cursor + 3]);
                cursor += 4;
            }
            return value;
        }

        internal enum ValueKind : int
        {
            Value21 = 21,
            Value15 = 15,
            Value32 = 32,
            Value28 = 28,
            Value11 = 11,
            Value23 = 23,
            Value10 = 10,
            Value3 = 3,
            Value4 = 4,
            Value0 = 0,
            Value2 = 2,
            Value12 = 12,
            Value20 = 20,
            Value13 = 13,
            Value17 = 17,
            Value9 = 9,
            Value7 = 7,
            Value1 = 1,
            Value29 = 29,
            Value16 = 16,
            Value6 = 6,
            Value19 = 19,
            Value8 = 8,
            Value25 = 25,
            Value30 = 30,
            Value14 = 14,
            Value27 = 27,
            Value22 = 22,
            Value26 = 26,
            Value69 = 69,
            Value31 = 31,
            Value18 = 18,
            Value5 = 5,
            Value24 = 24,
            Value65 = 65,
        }
    }

    private sealed class BoolValue : StackValue
    {
        private bool value;

        public override int ToInt32()
        {
            // True maps to 1 and false to 0, and ToDecimal builds on this.
            return value ? 1 : 0;
        }

        public override void SetObject(object value)
        {
            // Convert.ToBoolean treats a nonzero number as true and parses "True" or "False"
            // strings. Other strings throw FormatException.
            this.value = Convert.ToBoolean(value);
        }

        public override NumericValue ToDecimal()
        {
            return new IntBox(ToInt32());
        }

        public override Type ToType()
        {
            return typeof(bool);
        }

        public override StackValue Clone()
        {
            return new BoolValue(value);
        }

        public override object GetObject()
        {
            return value;
        }

        public BoolValue(bool value)
        {
            this.value = value;
        }
    }

    private sealed partial class DoubleValue : NumericValue
    {
        private double value;

        public override int ToInt32()
        {
            return (int)value;
        }

        public static StackValue Remainder(StackValue left, StackValue right)
        {
            double dividend = left.ToDouble();
            double divisor = right.ToDouble();
            // Uses the IEEE remainder operator, whose sign follows the dividend: -7.5 % 2 is -1.5.
            // A zero divisor gives NaN instead of throwing.
            return new DoubleValue(dividend % divisor);
        }

        /// <summary>
        /// Converts the double to a 64-bit integer. Bit 8 of the input's int value selects an
        /// unsigned range check, and bit 1 of the result's int value is set when the number is out
        /// of range.
        /// </summary>
        public static StackValue Normalize(StackValue value)
        {
            double number = value.ToDouble();
            ulong result = (ulong)(long)number;
            int overflow = 0;
            if ((value.GetIntValue() & 8) != 0)
            {
                // The unsigned range is (-1, 2^64). NaN fails both comparisons and is flagged.
                if (!(number > -1d && number < 1.8446744073709552e+19))
                {
                    overflow |= 1;
                }
                // When the first conversion does not land below 2^63, the upper half is rebuilt.
                // Subtracting 2^63 from the number, converting, and adding 2^63 back turns 1.0e19
                // into 10000000000000000000.
                if (!((double)result < 9.223372036854776e+18))
                {
                    result = (ulong)(number - 9.223372036854776e+18) + 9223372036854775808ul;
                }
            }
            else
            {
                // The lower bound is the double just below -2^63, so -2^63 itself passes while
                // 2^63 is flagged. NaN is flagged here too.
                if (!(number > -9.223372036854778e+18 && number < 9.223372036854776e+18))
                {
                    overflow |= 1;
                }
            }
            // The parameter is replaced, so the overflow flag lands on the new Int64Value and the
            // caller's input is left unchanged.
            value = new Int64Value((long)result);
            value.SetIntValue(overflow);
            return value;
        }

        /// <summary>
        /// The conversion truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
        /// </summary>
        public override long ToInt64()
        {
            return (long)value;
        }
    }
}
