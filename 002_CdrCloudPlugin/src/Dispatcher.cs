/*
 * Gives a dispatcher two jobs: resolving integer tokens to cached strings, and replacing the last
 * entry of `ftp` with its negation. Int64Value wraps a single long and converts it to the other
 * CLR numeric types by plain casts. Its static operators produce new values and record result
 * conditions as bit flags through SetStoredInt. Bit 16 in the right operand's stored flags
 * switches division, remainder, right shift, comparison and the carry check in Multiply to
 * unsigned arithmetic.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;

public partial class Dispatcher
{
    /// <summary>
    /// Token 0 yields null without touching the cache. A decoded string is cached on first use, so
    /// later calls with the same token return the same instance.
    /// </summary>
    private unsafe object ResolveString(int token)
    {
        if (token == 0) return null;
        System.Collections.Generic.Dictionary<uint, object> cache = methodCache;
        bool lockTaken = false;
        try
        {
            // Monitor.Enter with a ref flag lets the finally block release the lock only when it
            // was actually acquired.
            Monitor.Enter(cache, ref lockTaken);
            // Setting the top bit keeps string entries apart from any entry stored under the bare
            // token value.
            uint key = (uint)token | 2147483648u;
            object value;
            if (!methodCache.TryGetValue(key, out value))
            {
                byte* ptr = (byte*)(void*)NativeMemory.D4BD2EBB((uint)token);
                uint mask = 2057919637u;
                // The first int at the pointer, XORed with the mask, is the byte count of the
                // UTF-8 payload that follows.
                int length = *(int*)ptr ^ (int)mask;
                string text;
                if (length == 0)
                {
                    // An empty result is still cached under its key, so a zero length is read only
                    // once.
                    text = string.Empty;
                }
                else
                {
                    ptr += sizeof(int);
                    byte[] bytes = new byte[length];
                    for (int index = 0; index < length; index++)
                    {
                        // Each byte is XORed with the low byte of the mask rotated left by index
                        // mod 32. Index 0 uses the mask unchanged, index 33 uses the same rotation
                        // as index 1.
                        bytes[index] = (byte)(ptr[index] ^ ((mask << (index & 31)) | (mask >> ((32 - index) & 31))));
                    }
                    text = Encoding.UTF8.GetString(bytes);
                }
                methodCache.Add(key, text);
                value = text;
            }
            return value;
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(cache);
            }
        }
    }

    /// <summary>
    /// Pops the last entry and pushes its negation, so the entry count stays unchanged.
    /// </summary>
    private void DrainQueue()
    {
        IValue value = ftp.RemoveLast();
        ftp.Add(BinaryOps.Negate(value));
    }

    private sealed partial class Int64Value : NumericBase
    {
        private long longValue;

        /// <summary>
        /// NOR computed as ~a &amp; ~b. Flag 1 marks a zero result and flag 2 a set sign bit; the
        /// two never both appear.
        /// </summary>
        public static IValue BitwiseNor(IValue left, IValue right)
        {
            ulong value = ~left.ToUInt64() & ~right.ToUInt64();
            Int64Value result = new Int64Value((long)value);
            int flags = 0;
            if (value == 0uL)
            {
                flags |= 1;
            }
            else if ((value >> 63) != 0uL)
            {
                flags |= 2;
            }
            result.SetStoredInt(flags);
            return result;
        }

        public override float ToSingle()
        {
            return (float)longValue;
        }

        public override uint ToUInt32()
        {
            return (uint)longValue;
        }

        public static IValue Remainder(IValue left, IValue right)
        {
            if ((right.GetStoredInt() & 16) != 0)
            {
                // Unsigned path: -1 % 3 treats -1 as 2^64-1 and gives 0, where the signed path
                // gives -1. A zero divisor throws DivideByZeroException on either path.
                return new Int64Value((long)(left.ToUInt64() % right.ToUInt64()));
            }
            return new Int64Value(left.ToInt64() % right.ToInt64());
        }

        public override void SetValue(object value)
        {
            Int64Value self = this;
            self.longValue = Convert.ToInt64(value);
        }

        public override bool ToBoolean()
        {
            // Any nonzero value, negative ones included, is true.
            return (ulong)longValue > 0uL;
        }

        public static IValue ShiftLeft(IValue left, IValue right)
        {
            // The shift count is reduced mod 64, so a count of 65 shifts by 1.
            return new Int64Value(left.ToInt64() << (right.ToInt32() & 63));
        }

        public override IValue Clone()
        {
            Int64Value self = this;
            Int64Value copy = new Int64Value(self.longValue);
            // The stored flags travel with the copy, so a cloned operand keeps its unsigned
            // marker.
            copy.SetStoredInt(GetStoredInt());
            return copy;
        }

        public static IValue FromUInt64(IValue source)
        {
            return new Int64Value((long)source.ToUInt64());
        }

        public override double ToDouble()
        {
            Int64Value self = this;
            return self.longValue;
        }

        public override sbyte __nb040e69fb520d28b0acaad7a()
        {
            return (sbyte)longValue;
        }

        public static IValue Add(IValue left, IValue right)
        {
            ulong leftValue = left.ToUInt64();
            ulong rightValue = right.ToUInt64();
            ulong sum = leftValue + rightValue;
            Int64Value result = new Int64Value((long)sum);
            int flags = 0;
            ulong signBit = 9223372036854775808uL;
            // Signed overflow: both inputs differ in sign from the sum. Example: long.MaxValue + 1
            // wraps to long.MinValue and sets flag 32.
            if (((leftValue ^ sum) & (rightValue ^ sum) & signBit) != 0uL)
            {
                flags |= 32;
            }
            // Unsigned carry out of bit 63. If both top bits match, the carry equals that bit;
            // otherwise it occurs when the sum's top bit is clear. Example: 2^64-1 + 1 gives 0 and
            // sets flag 8.
            if (((leftValue ^ ((leftValue ^ rightValue) & (rightValue ^ sum))) & signBit) != 0uL)
            {
                flags |= 8;
            }
            result.SetStoredInt(flags);
            return result;
        }

        public override short ToInt16()
        {
            return (short)longValue;
        }

        public override UIntPtr ToUIntPtr()
        {
            // On a 4-byte platform only the low 32 bits survive.
            return new UIntPtr((UIntPtr.Size != 4) ? ((ulong)longValue) : ((uint)longValue));
        }

        public override ulong ToUInt64()
        {
            Int64Value self = this;
            return (ulong)self.longValue;
        }

        public static IValue ShiftRight(IValue left, IValue right)
        {
            if ((right.GetStoredInt() & 16) != 0)
            {
                // Unsigned shift fills with zeros: -8 >> 1 gives 0x7FFFFFFFFFFFFFFC here but -4 on
                // the signed path.
                return new Int64Value((long)(left.ToUInt64() >> (right.ToInt32() & 63)));
            }
            return new Int64Value(left.ToInt64() >> (right.ToInt32() & 63));
        }

        public override System.Type GetClrType()
        {
            return typeof(long);
        }

        public override byte ToByte()
        {
            return (byte)longValue;
        }

        public override int ToInt32()
        {
            return (int)longValue;
        }

        public static IValue BitwiseNand(IValue left, IValue right)
        {
            ulong value = ~left.ToUInt64() | ~right.ToUInt64();
            Int64Value result = new Int64Value((long)value);
            int flags = 0;
            if (value == 0uL)
            {
                flags |= 1;
            }
            else if ((value >> 63) != 0uL)
            {
                flags |= 2;
            }
            result.SetStoredInt(flags);
            return result;
        }

        /// <summary>
        /// Result is an IntValue: 1 for equal, 2 for left below right, 0 for left above. Example:
        /// -1 versus 1 gives 2 signed but 0 when the right operand carries bit 16.
        /// </summary>
        public static IValue Compare(IValue left, IValue right)
        {
            int flags = 0;
            if ((right.GetStoredInt() & 16) != 0)
            {
                ulong leftValue = left.ToUInt64();
                ulong rightValue = right.ToUInt64();
                if (leftValue == rightValue)
                {
                    flags |= 1;
                }
                else if (leftValue < rightValue)
                {
                    flags |= 2;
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
                    flags |= 2;
                }
            }
            return new IntValue(flags);
        }

        public static IValue Divide(IValue left, IValue right)
        {
            if ((right.GetStoredInt() & 16) != 0)
            {
                return new Int64Value((long)(left.ToUInt64() / right.ToUInt64()));
            }
            return new Int64Value(left.ToInt64() / right.ToInt64());
        }

        public static IValue Multiply(IValue left, IValue right)
        {
            ulong leftValue = left.ToUInt64();
            ulong rightValue = right.ToUInt64();
            ulong product = leftValue * rightValue;
            Int64Value result = new Int64Value((long)product);
            int flags = 0;
            // Signed overflow test: -1 times long.MinValue is handled apart because the division
            // check would itself overflow. Otherwise dividing the wrapped product by a nonzero
            // left operand fails to return the right operand. Example: 2^32 * 2^32 wraps to 0, 0 /
            // 2^32 is 0, not 2^32, so flag 32 is set.
            if ((long)leftValue == -1L ? (long)rightValue == long.MinValue : leftValue != 0uL && (long)product / (long)leftValue != (long)rightValue)
            {
                flags |= 32;
            }
            if ((right.GetStoredInt() & 16) != 0)
            {
                // Splits both operands into 32-bit halves and accumulates the high 64 bits of the
                // full 128-bit product. A nonzero high part means the unsigned product overflowed.
                // For 2^32 * 2^32 the high part is 1, setting flag 8.
                ulong leftLow = leftValue & 0xFFFFFFFFuL;
                ulong leftHigh = leftValue >> 32;
                ulong rightLow = rightValue & 0xFFFFFFFFuL;
                ulong rightHigh = rightValue >> 32;
                ulong partial = leftLow * rightLow;
                partial = leftHigh * rightLow + (partial >> 32);
                ulong low = partial & 0xFFFFFFFFuL;
                ulong carry = partial >> 32;
                partial = low + leftLow * rightHigh;
                ulong high = carry + leftHigh * rightHigh + (partial >> 32);
                if (high != 0uL)
                {
                    flags |= 8;
                }
            }
            result.SetStoredInt(flags);
            return result;
        }

        public override char __nf64a2cfce9f25b8c0d160325()
        {
            return (char)longValue;
        }

        public override long ToInt64()
        {
            return longValue;
        }

        public override IntPtr ToIntPtr()
        {
            // On a 4-byte platform the value is truncated to int first.
            return new IntPtr((System.IntPtr.Size == 4) ? ((int)longValue) : longValue);
        }

        public override ushort ToUInt16()
        {
            return (ushort)longValue;
        }
    }
}
