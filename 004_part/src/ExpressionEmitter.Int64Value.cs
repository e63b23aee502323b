/*
 * Models evaluation-stack values for an expression emitter: a 64-bit integer, a double, a field
 * accessor and a 32-bit integer, each converting its stored value to the other primitive types
 * through ValueBase overrides. Static helpers take IValue operands and return a new value, so
 * operands are never changed. Bit 2 of an operand's offset selects unsigned rather than signed
 * arithmetic. Results carry status bits in their own offset: 8 for zero or equal, 16 for negative
 * or less-than, 4 for unsigned overflow and 64 for signed overflow or out-of-range conversion.
 */
using System;
using System.Reflection;

public partial class ExpressionEmitter
{
    private sealed partial class Int64Value : ValueBase
    {
        public override ulong ToUInt64()
        {
            return (ulong)this.byh;
        }

        /// <summary>
        /// Copies the offset as well as the value, so a clone keeps any flags an arithmetic helper
        /// set, such as the signedness bit.
        /// </summary>
        public override IValue Clone()
        {
            Int64Value copy = new Int64Value(this.byh);
            copy.SetOffset(this.GetOffset());
            return copy;
        }

        public override short ToInt16()
        {
            return (short)this.byh;
        }

        public override uint ToUInt32()
        {
            return (uint)this.byh;
        }

        public override object GetObject()
        {
            return this.byh;
        }

        public override char ToChar()
        {
            return (char)this.byh;
        }

        /// <summary>
        /// A set bit 2 on the shift operand gives a logical shift, otherwise an arithmetic one. For
        /// example, -8 by 1 gives 0x7FFFFFFFFFFFFFFC unsigned but -4 signed. The count is masked to
        /// 0-63.
        /// </summary>
        public static IValue ShiftRight(IValue value, IValue shift)
        {
            if ((shift.GetOffset() & 2) != 0)
            {
                return new Int64Value((long)(value.ToUInt64() >> (shift.ToInt32() & 63)));
            }

            return new Int64Value(value.ToInt64() >> (shift.ToInt32() & 63));
        }

        public override ushort ToUInt16()
        {
            return (ushort)this.byh;
        }

        public override byte ToByte()
        {
            return (byte)this.byh;
        }

        public override sbyte ToSByte()
        {
            return (sbyte)this.byh;
        }

        /// <summary>
        /// With 4-byte pointers the value is truncated to its low 32 bits before wrapping.
        /// </summary>
        public override IntPtr ToIntPtr()
        {
            if (IntPtr.Size != 4)
            {
                return new IntPtr(this.byh);
            }

            return new IntPtr((int)this.byh);
        }

        /// <summary>
        /// The divisor's bit 2 chooses unsigned or signed remainder. A zero divisor throws
        /// DivideByZeroException on either path.
        /// </summary>
        public static IValue Remainder(IValue dividend, IValue divisor)
        {
            if ((divisor.GetOffset() & 2) != 0)
            {
                return new Int64Value((long)(dividend.ToUInt64() % divisor.ToUInt64()));
            }

            return new Int64Value(dividend.ToInt64() % divisor.ToInt64());
        }

        public override long ToInt64()
        {
            return this.byh;
        }
    }

    /// <summary>
    /// Holds a double and truncates toward zero for every integer conversion.
    /// </summary>
    private sealed class ConversionOperator : ValueBase
    {
        private double value;

        public override sbyte ToSByte()
        {
            return (sbyte)this.value;
        }

        public override IntPtr ToIntPtr()
        {
            if (IntPtr.Size != 4)
            {
                return new IntPtr((long)this.value);
            }

            return new IntPtr((int)this.value);
        }

        public override uint ToUInt32()
        {
            return (uint)this.value;
        }

        /// <summary>
        /// Any nonzero value gives true.
        /// </summary>
        public override bool ToBoolean()
        {
            return Convert.ToBoolean(this.value);
        }

        public override Type GetValueType()
        {
            return typeof(double);
        }

        public override IValue Clone()
        {
            return new ConversionOperator(this.value);
        }

        public static IValue CopyValue(IValue source)
        {
            return new ConversionOperator(source.ToDouble());
        }

        /// <summary>
        /// With bit 2 clear the 64 bits are read as signed, so all ones becomes -1.0. With it set
        /// they become about 1.8446744073709552E+19.
        /// </summary>
        public static IValue FromUInt64(IValue source)
        {
            ulong bits = source.ToUInt64();
            if ((source.GetOffset() & 2) == 0)
            {
                return new ConversionOperator((long)bits);
            }

            return new ConversionOperator((double)bits);
        }

        public override float ToSingle()
        {
            return (float)this.value;
        }

        public static IValue Add(IValue left, IValue right)
        {
            return new ConversionOperator(left.ToDouble() + right.ToDouble());
        }

        public override ulong ToUInt64()
        {
            return (ulong)this.value;
        }

        public override ushort ToUInt16()
        {
            return (ushort)this.value;
        }

        /// <summary>
        /// Returns the flags as the Int32Value's value, not its offset: 8 for equal, 16 for
        /// less-than, else 0. NaN on either side fails both tests and gives 0.
        /// </summary>
        public static IValue Compare(IValue left, IValue right)
        {
            double first = left.ToDouble();
            double second = right.ToDouble();
            int flags = 0;
            if (first == second)
            {
                flags = 8;
            }
            else if (first < second)
            {
                flags = 16;
            }

            return new Int32Value(flags);
        }

        public static IValue Multiply(IValue left, IValue right)
        {
            return new ConversionOperator(left.ToDouble() * right.ToDouble());
        }

        public static IValue Remainder(IValue left, IValue right)
        {
            return new ConversionOperator(left.ToDouble() % right.ToDouble());
        }

        /// <summary>
        /// Builds an Int64Value whose offset holds 64 when the double is out of range for the
        /// chosen target. The unsigned path accepts (-1, 2^64), the signed path roughly [-2^63,
        /// 2^63).
        /// </summary>
        public static IValue ConvertToInt64(IValue value)
        {
            double number = value.ToDouble();
            ulong bits = (ulong)(long)number;
            int flags = 0;
            if ((value.GetOffset() & 2) != 0)
            {
                if (!(number > -1d && number < 1.8446744073709552E+19))
                {
                    flags |= 64;
                }

                // Values at or above 2^63 are rebuilt by converting the part above 2^63 and adding
                // 2^63 back. For example, 1.5e19 becomes 5.776627963145224e18 plus
                // 9223372036854775808, giving 15000000000000000000.
                if ((double)bits >= 9.223372036854776E+18)
                {
                    bits = (ulong)(long)(number - 9.223372036854776E+18) + 9223372036854775808ul;
                }
            }
            else if (!(number > -9.223372036854778E+18 && number < 9.223372036854776E+18))
            {
                flags |= 64;
            }

            IValue result = new Int64Value((long)bits);
            result.SetOffset(flags);
            return result;
        }

        public static IValue Negate(IValue source)
        {
            return new ConversionOperator(-source.ToDouble());
        }

        public override char ToChar()
        {
            // Goes through ushort so the result is the low 16 bits as an unsigned code unit.
            return (char)(ushort)this.value;
        }

        public static IValue Divide(IValue left, IValue right)
        {
            return new ConversionOperator(left.ToDouble() / right.ToDouble());
        }

        public override double ToDouble()
        {
            return this.value;
        }

        /// <summary>
        /// This is an unboxing cast, so only a boxed double is accepted; a boxed int or float
        /// throws InvalidCastException.
        /// </summary>
        public override void SetObject(object obj)
        {
            this.value = (double)obj;
        }

        public override int ToInt32()
        {
            return (int)this.value;
        }

        public override object GetObject()
        {
            return this.value;
        }

        public override byte ToByte()
        {
            return (byte)this.value;
        }

        public override short ToInt16()
        {
            return (short)this.value;
        }

        public override long ToInt64()
        {
            return (long)this.value;
        }

        public override UIntPtr ToUIntPtr()
        {
            if (IntPtr.Size != 4)
            {
                return new UIntPtr((ulong)this.value);
            }

            return new UIntPtr((uint)this.value);
        }

        public ConversionOperator(double value)
        {
            this.value = value;
        }
    }

    private sealed partial class FieldValue : AccessorBase
    {
        /// <summary>
        /// Reads and writes go through this target, so the value lives in the target's field, not
        /// in this object.
        /// </summary>
        private IValue target;

        private FieldInfo field;

        /// <summary>
        /// The clone refers to the same target and field, so writes through either one reach the
        /// same storage.
        /// </summary>
        public override IValue Clone()
        {
            return new FieldValue(this.field, this.target);
        }

        public override object GetObject()
        {
            return this.target.GetFieldValue(this.field);
        }

        public override void SetObject(object obj)
        {
            this.target.SetFieldValue(this.field, obj);
        }

        public override Type GetValueType()
        {
            return this.field.FieldType;
        }
    }

    private sealed partial class Int32Value : ValueBase
    {
        private int value;

        public override Type GetValueType()
        {
            return typeof(int);
        }

        /// <summary>
        /// Forms the full 64-bit unsigned product, then keeps the low 32 bits as the result. Only
        /// the right operand's bit 2 picks the overflow check. For example, 65536 * 65536 gives 0,
        /// flagged 4 when unsigned because the high bits are nonzero, or 64 when signed because
        /// 4294967296 differs from 0.
        /// </summary>
        public static IValue Multiply(IValue left, IValue right)
        {
            uint first = left.ToUInt32();
            uint second = right.ToUInt32();
            ulong product = (ulong)first * second;
            uint result = (uint)product;
            Int32Value resultValue = new Int32Value((int)result);
            int flags = 0;

            if ((right.GetOffset() & 2) != 0)
            {
                if ((product >> 32) != 0ul)
                {
                    flags |= 4;
                }
            }
            else
            {
                long signedProduct = (long)(int)first * (int)second;
                if (signedProduct != (int)result)
                {
                    flags |= 64;
                }
            }

            resultValue.SetOffset(flags);
            return resultValue;
        }

        public override double ToDouble()
        {
            return this.value;
        }

        public override int ToInt32()
        {
            return this.value;
        }

        /// <summary>
        /// ~a | ~b equals ~(a &amp; b). For example, all-ones inputs give 0 and flag 8, and 0 with
        /// anything gives 0xFFFFFFFF and flag 16.
        /// </summary>
        public static IValue BitwiseNand(IValue left, IValue right)
        {
            uint result = ~left.ToUInt32() | ~right.ToUInt32();
            Int32Value resultValue = new Int32Value((int)result);
            int flags = 0;
            if (result == 0u)
            {
                flags |= 8;
            }
            else if ((result >> 31) != 0u)
            {
                flags |= 16;
            }

            resultValue.SetOffset(flags);
            return resultValue;
        }

        public override long ToInt64()
        {
            return this.value;
        }

        /// <summary>
        /// Signedness comes from the divisor's bit 2. A zero divisor throws DivideByZeroException.
        /// </summary>
        public static IValue Divide(IValue dividend, IValue divisor)
        {
            if ((divisor.GetOffset() & 2) != 0)
            {
                return new Int32Value((int)(dividend.ToUInt32() / divisor.ToUInt32()));
            }

            return new Int32Value(dividend.ToInt32() / divisor.ToInt32());
        }

        /// <summary>
        /// Masks the count to 0-31; the shift operand's bit 2 chooses a logical shift rather than
        /// an arithmetic one.
        /// </summary>
        public static IValue ShiftRight(IValue value, IValue shift)
        {
            if ((shift.GetOffset() & 2) != 0)
            {
                return new Int32Value((int)(value.ToUInt32() >> (shift.ToInt32() & 31)));
            }

            return new Int32Value(value.ToInt32() >> (shift.ToInt32() & 31));
        }

        public override UIntPtr ToUIntPtr()
        {
            return new UIntPtr((uint)this.value);
        }

        public override IValue Clone()
        {
            Int32Value copy = new Int32Value(this.value);
            copy.SetOffset(this.GetOffset());
            return copy;
        }

        public override IntPtr ToIntPtr()
        {
            return new IntPtr(this.value);
        }

        public override sbyte ToSByte()
        {
            return (sbyte)this.value;
        }

        public override void SetObject(object obj)
        {
            // Convert.ToInt32 accepts other numeric and convertible types, unlike the double's
            // unboxing setter.
            this.value = Convert.ToInt32(obj);
        }

        /// <summary>
        /// Zero-extends through uint, so -1 becomes 4294967295 rather than all 64 bits set.
        /// </summary>
        public override ulong ToUInt64()
        {
            return (uint)this.value;
        }
    }
}
