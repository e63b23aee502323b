/*
 * Holds 32-bit and 64-bit integer values for an interpreter's evaluation stack and converts them
 * to other primitive types with C# casts, which truncate or reinterpret bits rather than
 * range-check. The static operators read both operands through ToInt32/ToUInt32 or
 * ToInt64/ToUInt64 and return a new value object. When the right operand's index has mask 16 set,
 * comparison, right shift, division and remainder treat the operands as unsigned. Results report
 * conditions as bits: 4 for equal or zero, 8 for less-than or sign set, 64 for signed overflow and
 * 32 for unsigned carry.
 */
using System;

public partial class Interpreter
{
    private sealed partial class Int32Value : NumericValue
    {
        public override nuint ToUIntPtr()
        {
            // The uint cast keeps the bit pattern, so -1 becomes 0xFFFFFFFF, and UIntPtr then
            // zero-extends it.
            return new UIntPtr((uint)intValue);
        }

        public override object GetValue()
        {
            return intValue;
        }

        /// <summary>
        /// Returns the comparison flags as the result's own value rather than through SetIndex: 4
        /// if equal, 8 if left is below right, 0 if greater. For left -1 and right 1 the signed
        /// path gives 8, but the unsigned path sees 0xFFFFFFFF &gt; 1 and gives 0.
        /// </summary>
        public static StackValue BitwiseOrCompare(StackValue left, StackValue right)
        {
            int flags = 0;
            if ((right.GetIndex() & 16) != 0)
            {
                uint leftValue = left.ToUInt32();
                uint rightValue = right.ToUInt32();
                if (leftValue == rightValue)
                {
                    flags |= 4;
                }
                else if (leftValue < rightValue)
                {
                    flags |= 8;
                }
            }
            else
            {
                int leftValue = left.ToInt32();
                int rightValue = right.ToInt32();
                if (leftValue == rightValue)
                {
                    flags |= 4;
                }
                else if (leftValue < rightValue)
                {
                    flags |= 8;
                }
            }
            return new Int32Value(flags);
        }

        public static StackValue NorValues(StackValue left, StackValue right)
        {
            // By De Morgan, ~a & ~b equals ~(a | b), so this is NOR; 0xFFFFFFFF NOR anything is 0
            // and sets flag 4.
            uint result = ~left.ToUInt32() & ~right.ToUInt32();
            Int32Value value = new Int32Value((int)result);
            int flags = 0;
            if (result == 0)
            {
                flags |= 4;
            }
            else if ((result >> 31) != 0)
            {
                flags |= 8;
            }
            // The flags go on the index while the value keeps the NOR result.
            value.SetIndex(flags);
            return value;
        }

        public override bool ToBoolean()
        {
            return intValue != 0;
        }

        public override void SetValue(object source)
        {
            // Convert.ToInt32 maps null to 0 and throws OverflowException for values outside the
            // int range.
            intValue = Convert.ToInt32(source);
        }

        public override sbyte ToSByte()
        {
            // Keeps only the low 8 bits, so 300 (0x12C) becomes 44.
            return (sbyte)intValue;
        }

        public override long ToInt64()
        {
            return intValue;
        }

        public static StackValue ShiftLeft(StackValue left, StackValue right)
        {
            int leftValue = left.ToInt32();
            int shift = right.ToInt32();
            // Only the low 5 bits of the count are used, so a shift of 33 acts as 1.
            return new Int32Value(leftValue << (shift & 31));
        }

        public override int ToInt32()
        {
            return intValue;
        }

        public static StackValue ShiftRight(StackValue left, StackValue right)
        {
            // Unsigned shifts in zeros while signed shifts copy the sign bit: -8 >> 1 is
            // 0x7FFFFFFC unsigned but -4 signed.
            if ((right.GetIndex() & 16) != 0)
            {
                uint leftValue = left.ToUInt32();
                int shift = right.ToInt32() & 31;
                return new Int32Value((int)(leftValue >> shift));
            }
            int signedValue = left.ToInt32();
            int signedShift = right.ToInt32() & 31;
            return new Int32Value(signedValue >> signedShift);
        }

        public static StackValue Add(StackValue left, StackValue right)
        {
            uint leftValue = left.ToUInt32();
            uint rightValue = right.ToUInt32();
            uint sum = leftValue + rightValue;
            Int32Value result = new Int32Value((int)sum);
            int flags = 0;
            // Signed overflow occurs when the sum's sign differs from both operands' signs:
            // 0x7FFFFFFF + 1 gives 0x80000000 and sets 64.
            if (((leftValue ^ sum) & (rightValue ^ sum) & 0x80000000u) != 0)
            {
                flags |= 64;
            }
            // Derives the carry out of bit 31 from the operands and the sum. For 0xFFFFFFFF + 1
            // the sum is 0, the masked term is 0, and the top bit of leftValue sets 32. For
            // 0x7FFFFFFF + 1 both parts are 0, so no carry is set.
            if (((leftValue ^ ((leftValue ^ rightValue) & (rightValue ^ sum))) & 0x80000000u) != 0)
            {
                flags |= 32;
            }
            result.SetIndex(flags);
            return result;
        }

        public override Type GetValueType()
        {
            return typeof(int);
        }

        public override ulong ToUInt64()
        {
            // Going through uint zero-extends, so -1 becomes 0x00000000FFFFFFFF rather than all
            // ones.
            return (uint)intValue;
        }

        public override uint ToUInt32()
        {
            return (uint)intValue;
        }

        public override short ToInt16()
        {
            return (short)intValue;
        }

        public override byte ToByte()
        {
            return (byte)intValue;
        }

        public override char ToChar()
        {
            return (char)intValue;
        }

        /// <summary>
        /// A zero divisor throws DivideByZeroException on either path.
        /// </summary>
        public static StackValue Divide(StackValue left, StackValue right)
        {
            if ((right.GetIndex() & 16) != 0)
            {
                uint dividend = left.ToUInt32();
                uint divisor = right.ToUInt32();
                return new Int32Value((int)(dividend / divisor));
            }
            int signedDividend = left.ToInt32();
            int signedDivisor = right.ToInt32();
            return new Int32Value(signedDividend / signedDivisor);
        }

        public override nint ToIntPtr()
        {
            // IntPtr(int) sign-extends on a 64-bit process.
            return new IntPtr(intValue);
        }
    }

    private sealed partial class BinaryOperation : NumericValue
    {
        /// <summary>
        /// The 64-bit integer this value holds; every conversion below casts from it.
        /// </summary>
        private long value;

        public override uint ToUInt32()
        {
            return (uint)value;
        }

        public override char ToChar()
        {
            return (char)value;
        }

        public override ushort ToUInt16()
        {
            return (ushort)value;
        }

        /// <summary>
        /// This is the 64-bit version of the comparison flags: 4 for equal, 8 for less, 0 for
        /// greater, returned as a 32-bit value.
        /// </summary>
        public static StackValue OrValues(StackValue left, StackValue right)
        {
            int flags = 0;
            if ((right.GetIndex() & 16) != 0)
            {
                ulong leftValue = left.ToUInt64();
                ulong rightValue = right.ToUInt64();
                if (leftValue == rightValue)
                {
                    flags |= 4;
                }
                else if (leftValue < rightValue)
                {
                    flags |= 8;
                }
            }
            else
            {
                long leftValue = left.ToInt64();
                long rightValue = right.ToInt64();
                if (leftValue == rightValue)
                {
                    flags |= 4;
                }
                else if (leftValue < rightValue)
                {
                    flags |= 8;
                }
            }
            return new Int32Value(flags);
        }

        public override int ToInt32()
        {
            return (int)value;
        }

        public override Type GetValueType()
        {
            return typeof(long);
        }

        public static StackValue FromUInt64(StackValue source)
        {
            ulong number = source.ToUInt64();
            // Reinterprets bits, so a ulong above long.MaxValue is stored as a negative long.
            return new BinaryOperation((long)number);
        }

        public override byte ToByte()
        {
            return (byte)value;
        }

        public override float ToSingle()
        {
            // Converting long to float rounds off values whose magnitude needs more than 24
            // significant bits.
            return value;
        }

        public static StackValue ShiftRightUnsigned(StackValue left, StackValue right)
        {
            // Mask 16 selects a logical shift. Otherwise the shift is arithmetic and copies the
            // sign bit. The count keeps its low 6 bits on both paths.
            if ((right.GetIndex() & 16) != 0)
            {
                ulong leftValue = left.ToUInt64();
                int shift = right.ToInt32() & 63;
                return new BinaryOperation((long)(leftValue >> shift));
            }
            long signedValue = left.ToInt64();
            int signedShift = right.ToInt32() & 63;
            return new BinaryOperation(signedValue >> signedShift);
        }

        public override bool ToBoolean()
        {
            return value != 0;
        }

        public override nint ToIntPtr()
        {
            long pointer;
            // A 32-bit process keeps only the low 32 bits, because IntPtr(long) throws there for
            // values outside the int range.
            if (IntPtr.Size != 4)
            {
                pointer = value;
            }
            else
            {
                pointer = (int)value;
            }
            return new IntPtr(pointer);
        }

        public static StackValue ShiftLeft(StackValue left, StackValue right)
        {
            long leftValue = left.ToInt64();
            int shift = right.ToInt32() & 63;
            return new BinaryOperation(leftValue << shift);
        }

        public override double ToDouble()
        {
            return value;
        }

        public static StackValue Multiply(StackValue left, StackValue right)
        {
            ulong leftValue = left.ToUInt64();
            ulong rightValue = right.ToUInt64();
            ulong product = leftValue * rightValue;
            BinaryOperation result = new BinaryOperation((long)product);
            int flags = 0;
            // Detects signed overflow by dividing the product back by leftValue. Left -1 is tested
            // separately because MinValue / -1 would itself overflow. For 2^62 * 2 the product
            // wraps to long.MinValue, and MinValue / 2^62 is -2, not 2, so 64 is set.
            if ((long)leftValue == -1L ? (long)rightValue == long.MinValue : leftValue != 0 && (long)product / (long)leftValue != (long)rightValue)
            {
                flags |= 64;
            }
            if ((right.GetIndex() & 16) != 0)
            {
                // On the unsigned path, the high 64 bits of the full 128-bit product are built
                // from 32-bit halves. Each partial product fits in 64 bits.
                ulong leftLow = leftValue & 0xFFFFFFFFUL;
                ulong leftHigh = leftValue >> 32;
                ulong rightLow = rightValue & 0xFFFFFFFFUL;
                ulong rightHigh = rightValue >> 32;
                // The high bits of low*low carry into the cross term, and the low and high halves
                // of that sum are split out.
                ulong partial = leftLow * rightLow;
                partial = leftHigh * rightLow + (partial >> 32);
                ulong middle = partial & 0xFFFFFFFFUL;
                ulong carry = partial >> 32;
                partial = middle + leftLow * rightHigh;
                // If the high word is nonzero, the product did not fit in 64 bits. For 2^32 * 2^32
                // both high halves are 1, so high is 1 and 32 is set.
                ulong high = carry + leftHigh * rightHigh + (partial >> 32);
                if (high != 0)
                {
                    flags |= 32;
                }
            }
            result.SetIndex(flags);
            return result;
        }

        public override object GetValue()
        {
            return value;
        }

        public override void SetValue(object source)
        {
            // Convert.ToInt64 maps null to 0 and throws OverflowException when the source is
            // outside the long range.
            value = Convert.ToInt64(source);
        }

        public override ulong ToUInt64()
        {
            return (ulong)value;
        }

        public override long ToInt64()
        {
            return value;
        }

        public static StackValue Remainder(StackValue left, StackValue right)
        {
            // A zero divisor throws DivideByZeroException on both paths.
            if ((right.GetIndex() & 16) != 0)
            {
                ulong dividend = left.ToUInt64();
                ulong divisor = right.ToUInt64();
                return new BinaryOperation((long)(dividend % divisor));
            }
            long signedDividend = left.ToInt64();
            long signedDivisor = right.ToInt64();
            return new BinaryOperation(signedDividend % signedDivisor);
        }

        public static StackValue Divide(StackValue left, StackValue right)
        {
            long quotient;
            // As with remainder, mask 16 selects unsigned division and the quotient's bits are
            // stored as a long.
            if ((right.GetIndex() & 16) != 0)
            {
                ulong dividend = left.ToUInt64();
                ulong divisor = right.ToUInt64();
                quotient = (long)(dividend / divisor);
            }
            else
            {
                long signedDividend = left.ToInt64();
                long signedDivisor = right.ToInt64();
                quotient = signedDividend / signedDivisor;
            }
            return new BinaryOperation(quotient);
        }

        public override sbyte ToSByte()
        {
            return (sbyte)value;
        }
    }
}
