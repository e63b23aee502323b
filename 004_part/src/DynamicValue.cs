/*
 * Implements the 64-bit integer, unsigned 64-bit and char holders of DynamicValue and their
 * abstract base, where each holder wraps one primitive and carries an int tag of flag bits. The
 * static operations on Int64Value read both operands as raw 64-bit patterns, compute a wrapping
 * result and store the condition bits they detect in the new value's tag through SetTag. Compare
 * and ConvertTo instead return their bits inside a fresh Int32Value. When the right operand's tag
 * has bit 8 set, Multiply, Compare and Remainder take their unsigned path. Base conversions fall
 * back to System.Convert over GetBoxedValue, and the holders override them with plain truncating
 * or widening casts.
 */
using System;

public partial class DynamicValue
{
    private sealed partial class Int64Value : DynamicValue.BoxedValue
    {
        public static DynamicValue.ValueBase Multiply(DynamicValue.ValueBase left, DynamicValue.ValueBase right)
        {
            // Works on unsigned bit patterns so the low 64 bits of the product come out the same
            // for signed and unsigned operands.
            ulong leftBits = left.ToUInt64();
            ulong rightBits = right.ToUInt64();
            ulong product = leftBits * rightBits;
            DynamicValue.Int64Value result = new DynamicValue.Int64Value((long)product);
            int flags = 0;
            // Flag 4 marks signed overflow, found by dividing the wrapped product back by left.
            // The -1 case is handled first because MinValue times -1 overflows and dividing by -1
            // there would itself fault. Example: 2^32 times 2^32 wraps to 0, and 0 / 2^32 is not
            // 2^32, so flag 4 is set.
            if ((long)leftBits == -1L ? (long)rightBits == long.MinValue : leftBits != 0UL && (long)product / (long)leftBits != (long)rightBits)
            {
                flags |= 4;
            }
            if ((right.GetTag() & 8) != 0)
            {
                // Splits both operands into 32-bit halves and rebuilds the upper 64 bits of the
                // full 128-bit unsigned product, so the partial products never overflow a ulong.
                ulong leftLow = leftBits & 0xFFFFFFFFUL;
                ulong leftHigh = leftBits >> 32;
                ulong rightLow = rightBits & 0xFFFFFFFFUL;
                ulong rightHigh = rightBits >> 32;
                ulong middle = leftHigh * rightLow + ((leftLow * rightLow) >> 32);
                ulong carry = middle >> 32;
                middle = (middle & 0xFFFFFFFFUL) + leftLow * rightHigh;
                ulong high = carry + leftHigh * rightHigh + (middle >> 32);
                // A nonzero high half sets flag 64 (unsigned overflow). Example: 2^32 times 2^32
                // gives middle 0 and high = 1, so flag 64 is set.
                if (high != 0UL)
                {
                    flags |= 64;
                }
            }
            result.SetTag(flags);
            return result;
        }
        public override DynamicValue.ValueBase Clone()
        {
            DynamicValue.Int64Value clone = new DynamicValue.Int64Value(longValue);
            // The clone keeps the original's flags as well as its value.
            clone.SetTag(GetTag());
            return clone;
        }
        public override System.Type GetValueType()
        {
            return typeof(long);
        }
        public override ulong ToUInt64()
        {
            return (ulong)longValue;
        }
        public static DynamicValue.ValueBase AndNot(DynamicValue.ValueBase left, DynamicValue.ValueBase right)
        {
            // Complements both operands and ANDs them, which equals ~(left | right). Example: left
            // 0, right 0 gives all ones, so flag 16 is set.
            ulong value = ~left.ToUInt64() & ~right.ToUInt64();
            DynamicValue.Int64Value result = new DynamicValue.Int64Value((long)value);
            int flags = 0;
            if (value == 0UL)
            {
                // Flag 1 is set for a zero result and flag 16 for a set sign bit. The two are
                // exclusive because a zero result has no sign bit.
                flags |= 1;
            }
            else if ((value >> 63) != 0UL)
            {
                flags |= 16;
            }
            result.SetTag(flags);
            return result;
        }
        public static DynamicValue.ValueBase ShiftLeft(DynamicValue.ValueBase value, DynamicValue.ValueBase count)
        {
            long bits = value.ToInt64();
            int shift = count.ToInt32();
            // Only the low 6 bits of count are used, so a count of 64 shifts by 0. No flags are
            // set on the result here.
            return new DynamicValue.Int64Value(bits << (shift & 63));
        }
        public override sbyte ToSByte()
        {
            return (sbyte)longValue;
        }
        public static DynamicValue.ValueBase BitwiseNor(DynamicValue.ValueBase left, DynamicValue.ValueBase right)
        {
            // Complements both operands and ORs them, which equals ~(left & right). Example: left
            // -1, right 5 gives ~5, which is negative, so flag 16 is set.
            ulong value = ~left.ToUInt64() | ~right.ToUInt64();
            DynamicValue.Int64Value result = new DynamicValue.Int64Value((long)value);
            int flags = 0;
            if (value == 0UL)
            {
                flags |= 1;
            }
            else if ((value >> 63) != 0UL)
            {
                flags |= 16;
            }
            result.SetTag(flags);
            return result;
        }
        public override char ToChar()
        {
            return (char)longValue;
        }
        /// <summary>
        /// The result reports flag 1 for equal and flag 16 for left below right, and no bit when
        /// left is greater.
        /// </summary>
        public static DynamicValue.ValueBase Compare(DynamicValue.ValueBase left, DynamicValue.ValueBase right)
        {
            int flags = 0;
            // The order depends on the right tag's bit 8. Example: -1 against 1 sets flag 16 as
            // signed, but as unsigned -1 is ulong.MaxValue, so no flag is set.
            if ((right.GetTag() & 8) != 0)
            {
                ulong leftValue = left.ToUInt64();
                ulong rightValue = right.ToUInt64();
                if (leftValue == rightValue)
                {
                    flags |= 1;
                }
                else if (leftValue < rightValue)
                {
                    flags |= 16;
                }
            }
            else
            {
                long leftValue = left.ToInt64();
                long rightValue = right.ToInt64();
                if (leftValue == rightValue)
                {
                    flags |= 1;
                }
                else if (leftValue < rightValue)
                {
                    flags |= 16;
                }
            }
            return new DynamicValue.Int32Value(flags);
        }
        public static DynamicValue.ValueBase Add(DynamicValue.ValueBase left, DynamicValue.ValueBase right)
        {
            ulong leftBits = left.ToUInt64();
            ulong rightBits = right.ToUInt64();
            ulong sum = leftBits + rightBits;
            DynamicValue.Int64Value result = new DynamicValue.Int64Value((long)sum);
            int flags = 0;
            ulong signMask = 0x8000000000000000UL;
            // Flag 4 marks signed overflow. It is set only when the sum's sign differs from the
            // sign of both operands, for example long.MaxValue + 1.
            if (((leftBits ^ sum) & (rightBits ^ sum) & signMask) != 0UL)
            {
                flags |= 4;
            }
            // The sign bit of this expression equals the carry out of bit 63, so flag 64 marks
            // unsigned overflow. Example: ulong.MaxValue + 1 wraps to 0 and sets flag 64 but not
            // flag 4.
            if (((leftBits ^ ((leftBits ^ rightBits) & (rightBits ^ sum))) & signMask) != 0UL)
            {
                flags |= 64;
            }
            result.SetTag(flags);
            return result;
        }
        public override UIntPtr ToNativeInt()
        {
            long value;
            // With 4-byte pointers only the low 32 bits are kept, zero-extended. Example: -1
            // becomes 0xFFFFFFFF instead of all 64 bits set.
            if (UIntPtr.Size != 4)
            {
                value = longValue;
            }
            else
            {
                value = (uint)longValue;
            }
            return new UIntPtr((ulong)value);
        }
        public override uint ToUInt32()
        {
            return (uint)longValue;
        }
        public static DynamicValue.ValueBase Remainder(DynamicValue.ValueBase left, DynamicValue.ValueBase right)
        {
            // Bit 8 on the right tag selects an unsigned remainder. Otherwise the result takes the
            // sign of the dividend, for example -7 % 2 gives -1. A zero divisor throws
            // DivideByZeroException on either path.
            if ((right.GetTag() & 8) != 0)
            {
                ulong unsignedRemainder = left.ToUInt64() % right.ToUInt64();
                return new DynamicValue.Int64Value((long)unsignedRemainder);
            }
            long signedRemainder = left.ToInt64() % right.ToInt64();
            return new DynamicValue.Int64Value(signedRemainder);
        }
    }
    private sealed partial class UInt64Value : DynamicValue.ValueBase
    {
        private ulong ulongValue;
        public override ushort ToUInt16()
        {
            return (ushort)ulongValue;
        }
        public override byte ToByte()
        {
            return (byte)ulongValue;
        }
        public override DynamicValue.ValueBase Clone()
        {
            return new DynamicValue.UInt64Value(ulongValue);
        }
        public override uint ToUInt32()
        {
            return (uint)ulongValue;
        }
        public override System.Type GetValueType()
        {
            return typeof(ulong);
        }
        public static DynamicValue.ValueBase CheckedToInt64(DynamicValue.ValueBase source)
        {
            // The value is read as unsigned and reinterpreted as a long. Flag 4 is set only when
            // the source tag lacks bit 8 and the value exceeds long.MaxValue. Example: 2^63
            // becomes long.MinValue with flag 4.
            ulong value = source.ToUInt64();
            int flags = 0;
            if ((source.GetTag() & 8) == 0 && value > (ulong)long.MaxValue)
            {
                flags |= 4;
            }
            DynamicValue.ValueBase result = new DynamicValue.Int64Value((long)value);
            result.SetTag(flags);
            return result;
        }
        public override int ToInt32()
        {
            return (int)ulongValue;
        }
        public override void SetValue(object value)
        {
            // Convert.ToUInt64 throws for negative or out-of-range numbers, so the stored value
            // always comes from a valid conversion.
            ulongValue = System.Convert.ToUInt64(value);
        }
        public override DynamicValue.BoxedValue AsValueHolder()
        {
            // The bits are reinterpreted rather than range-checked, so ulong.MaxValue becomes an
            // Int64Value of -1.
            return new DynamicValue.Int64Value(ToInt64());
        }
        public override object GetBoxedValue()
        {
            return ulongValue;
        }
        public override ulong ToUInt64()
        {
            return ulongValue;
        }
        public override short ToInt16()
        {
            return (short)ulongValue;
        }
        public override long ToInt64()
        {
            return (long)ulongValue;
        }
        public override sbyte ToSByte()
        {
            return (sbyte)ulongValue;
        }
    }
    private sealed partial class CharValue : DynamicValue.ValueBase
    {
        private char charValue;
        public override System.Type GetValueType()
        {
            return typeof(char);
        }
        public override DynamicValue.ValueBase Clone()
        {
            return new DynamicValue.CharValue(charValue);
        }
        public override byte ToByte()
        {
            // Narrowing casts keep only the low bits of the code unit, while the 16- and 32-bit
            // conversions zero-extend it.
            return (byte)charValue;
        }
        public override DynamicValue.BoxedValue AsValueHolder()
        {
            // The char is widened to its code unit in an Int32Value. For example, 'A' becomes 65.
            return new DynamicValue.Int32Value(ToInt32());
        }
        public override ushort ToUInt16()
        {
            return charValue;
        }
        public override void SetValue(object value)
        {
            // Convert.ToChar throws when the object cannot be converted to a char.
            charValue = System.Convert.ToChar(value);
        }
        public override object GetBoxedValue()
        {
            return charValue;
        }
        public override uint ToUInt32()
        {
            return charValue;
        }
        public override int ToInt32()
        {
            return charValue;
        }
        public override sbyte ToSByte()
        {
            return (sbyte)charValue;
        }
        public override short ToInt16()
        {
            return (short)charValue;
        }
    }
    private abstract partial class ValueBase
    {
        /// <summary>
        /// Holds the flag bits written by SetTag. Int64Value.Clone copies it explicitly.
        /// </summary>
        private int intTag;
        public abstract void SetValue(object value);
        public abstract object GetBoxedValue();
        public abstract DynamicValue.ValueBase Clone();
        public virtual byte ToByte()
        {
            // The default conversions go through Convert on the boxed value. Out-of-range values
            // throw OverflowException instead of truncating as the subclass overrides do.
            return System.Convert.ToByte(GetBoxedValue());
        }
        public virtual void SetTag(int tag)
        {
            intTag = tag;
        }
        public virtual System.Type GetValueType()
        {
            // Subclasses that can report a type override this method; the base throws.
            throw new System.InvalidOperationException();
        }
        public virtual int GetTag()
        {
            return intTag;
        }
        public virtual sbyte ToSByte()
        {
            return System.Convert.ToSByte(GetBoxedValue());
        }
        public virtual bool ToBoolean()
        {
            return System.Convert.ToBoolean(GetBoxedValue());
        }
        protected ValueBase()
        {
        }
        public virtual bool IsNull()
        {
            return false;
        }
        public virtual short ToInt16()
        {
            return System.Convert.ToInt16(GetBoxedValue());
        }
        public virtual double ToDouble()
        {
            return System.Convert.ToDouble(GetBoxedValue());
        }
        public virtual long ToInt64()
        {
            return System.Convert.ToInt64(GetBoxedValue());
        }
        public virtual int ToInt32()
        {
            return System.Convert.ToInt32(GetBoxedValue());
        }
        public static DynamicValue.ValueBase ConvertTo(DynamicValue.ValueBase value, System.Type targetType)
        {
            // Returns flag 1 when the boxed value is null, or when its runtime type equals or is
            // assignable to targetType, and 0 otherwise. Example: a boxed long sets flag 1 against
            // object but not against int.
            object boxed = value.GetBoxedValue();
            int flags = 0;
            if (boxed == null)
            {
                flags |= 1;
            }
            else
            {
                System.Type actualType = boxed.GetType();
                if (actualType == targetType || targetType.IsAssignableFrom(actualType))
                {
                    flags |= 1;
                }
            }
            return new DynamicValue.Int32Value(flags);
        }
    }
}
