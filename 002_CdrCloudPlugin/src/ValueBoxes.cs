/*
 * Wraps values for a stack-based evaluator. EnumBox forwards every numeric read to an inner value
 * that SetValue rebuilds from the enum. ObjectBox holds a plain reference and compares by
 * identity. ArithmeticFallback keeps a 64-bit integer and implements arithmetic, bitwise, shift
 * and compare operations. Each operation returns a new box, and several attach a flag word through
 * SetPosition. Divide, Remainder, Compare and Multiply check the unsigned bit of the right
 * operand's flag word (ShiftRight checks the count's) to choose unsigned arithmetic.
 */
using System;

public partial class ValueBoxes
{
	private sealed partial class EnumBox : MethodHandleAccessor
	{
		/// <summary>
		/// Each numeric read delegates to inner, so it reflects the enum most recently stored by
		/// SetValue.
		/// </summary>
		public override ulong AsUInt64()
		{
			return inner.AsUInt64();
		}

		public override sbyte AsSByte()
		{
			return inner.AsSByte();
		}

		public override uint AsUInt32()
		{
			return inner.AsUInt32();
		}

		public override double AsDouble()
		{
			return inner.AsDouble();
		}

		public override void SetValue(object value)
		{
			// Null is rejected here; a non-enum value fails at the cast below, before either field
			// changes.
			if (value == null)
			{
				throw new ArgumentException();
			}
			enumValue = (Enum)value;
			// inner is rebuilt right after enumValue so the two never disagree.
			inner = ConvertFromEnum(enumValue);
		}

		/// <summary>
		/// The copy is built from enumValue alone, not from inner.
		/// </summary>
		public override StackValue Clone()
		{
			return new EnumBox(enumValue);
		}

		public override byte AsByte()
		{
			return inner.AsByte();
		}
	}

	private sealed class ObjectBox : MethodHandleAccessor
	{
		private const int EqualFlag = 2;
		private const int LessFlag = 8;

		private object objectValue;

		/// <summary>
		/// Null is accepted here and in SetValue, unlike EnumBox.
		/// </summary>
		public ObjectBox(object value)
		{
			objectValue = value;
		}

		public override object GetValue()
		{
			return objectValue;
		}

		public override StackValue Clone()
		{
			return new ObjectBox(objectValue);
		}

		public override Type AsType()
		{
			return typeof(object);
		}

		/// <summary>
		/// Both values are typed object, so == compares references: two separately boxed 5s give 0,
		/// not EqualFlag. A null left beside a non-null right gives LessFlag (8), and any other
		/// mismatch gives 0.
		/// </summary>
		public static StackValue CompareValues(StackValue left, StackValue right)
		{
			object leftValue = left.GetValue();
			object rightValue = right.GetValue();
			int flags = 0;
			if (leftValue == rightValue)
			{
				flags |= EqualFlag;
			}
			else if (leftValue == null)
			{
				flags |= LessFlag;
			}
			return new Int32Value(flags);
		}

		public override void SetValue(object value)
		{
			objectValue = value;
		}
	}

	private sealed class ArithmeticFallback : MethodHandleAccessor
	{
		private const int CarryFlag = 1;
		private const int ZeroFlag = 2;
		private const int SignFlag = 8;
		private const int UnsignedFlag = 32;
		private const int OverflowFlag = 64;
		private const ulong SignBit64 = 0x8000000000000000UL;

		private long longValue;

		public ArithmeticFallback(long value)
		{
			longValue = value;
		}

		public override object GetValue()
		{
			return longValue;
		}

		public override ushort ToUInt16()
		{
			return (ushort)longValue;
		}

		public override sbyte AsSByte()
		{
			return (sbyte)longValue;
		}

		public override long ToInt64()
		{
			return longValue;
		}

		/// <summary>
		/// The bits are reinterpreted, so ulong.MaxValue becomes -1.
		/// </summary>
		public static StackValue FromUInt64(StackValue value)
		{
			return new ArithmeticFallback((long)value.AsUInt64());
		}

		public override IntPtr ToIntPtr()
		{
			// In a 32-bit process the value is cut to its low 32 bits, because IntPtr(long) would
			// throw when the value is out of range.
			if (IntPtr.Size == 4)
			{
				return new IntPtr((int)longValue);
			}
			return new IntPtr(longValue);
		}

		public override ulong AsUInt64()
		{
			return (ulong)longValue;
		}

		/// <summary>
		/// Convert.ToInt64 gives 0 for null and throws for values it cannot convert or that exceed
		/// the long range.
		/// </summary>
		public override void SetValue(object value)
		{
			longValue = Convert.ToInt64(value);
		}

		public override short ToInt16()
		{
			return (short)longValue;
		}

		/// <summary>
		/// ~a | ~b equals ~(a &amp; b); two all-ones operands give 0 and so ZeroFlag.
		/// </summary>
		public static StackValue BitwiseNand(StackValue left, StackValue right)
		{
			ulong value = ~left.AsUInt64() | ~right.AsUInt64();
			ArithmeticFallback result = new ArithmeticFallback((long)value);
			result.SetPosition(ResultFlags(value));
			return result;
		}

		public static StackValue Add(StackValue left, StackValue right)
		{
			ulong x = left.AsUInt64();
			ulong y = right.AsUInt64();
			ulong sum = x + y;
			ArithmeticFallback result = new ArithmeticFallback((long)sum);
			int flags = 0;
			// Overflow is set when both operands differ in bit 63 from the sum, i.e. same-signed
			// inputs gave a result of the other sign. Example: 0x7FFFFFFFFFFFFFFF + 1 sets it.
			if (((x ^ sum) & (y ^ sum) & SignBit64) != 0)
			{
				flags |= OverflowFlag;
			}
			// This formula gives the carry out of bit 63, which the 64-bit sum cannot keep, so only
			// the flag shows it.
			if (((x ^ ((x ^ y) & (y ^ sum))) & SignBit64) != 0)
			{
				flags |= CarryFlag;
			}
			result.SetPosition(flags);
			return result;
		}

		public override byte AsByte()
		{
			return (byte)longValue;
		}

		/// <summary>
		/// No flags are set on the result. A zero divisor throws, and in the signed branch
		/// long.MinValue / -1 throws as well.
		/// </summary>
		public static StackValue Divide(StackValue left, StackValue right)
		{
			long quotient;
			if ((right.GetPosition() & UnsignedFlag) != 0)
			{
				quotient = (long)(left.AsUInt64() / right.AsUInt64());
			}
			else
			{
				quotient = left.ToInt64() / right.ToInt64();
			}
			return new ArithmeticFallback(quotient);
		}

		public static StackValue BitwiseNor(StackValue left, StackValue right)
		{
			ulong value = ~left.AsUInt64() & ~right.AsUInt64();
			ArithmeticFallback result = new ArithmeticFallback((long)value);
			result.SetPosition(ResultFlags(value));
			return result;
		}

		/// <summary>
		/// The copy keeps the flag word, which the Divide, Remainder and shift results lack.
		/// </summary>
		public override StackValue Clone()
		{
			ArithmeticFallback copy = new ArithmeticFallback(longValue);
			copy.SetPosition(GetPosition());
			return copy;
		}

		/// <summary>
		/// Masking keeps the count in 0..63, so a count of 65 shifts by 1.
		/// </summary>
		public static StackValue ShiftLeft(StackValue value, StackValue count)
		{
			return new ArithmeticFallback(value.ToInt64() << (count.ToInt32() & 63));
		}

		public override uint AsUInt32()
		{
			return (uint)longValue;
		}

		public override bool ToBoolean()
		{
			return longValue != 0;
		}

		public override char AsChar()
		{
			return (char)longValue;
		}

		/// <summary>
		/// In the signed branch the result takes the dividend's sign: -7 % 2 gives -1.
		/// </summary>
		public static StackValue Remainder(StackValue left, StackValue right)
		{
			if ((right.GetPosition() & UnsignedFlag) != 0)
			{
				return new ArithmeticFallback((long)(left.AsUInt64() % right.AsUInt64()));
			}
			return new ArithmeticFallback(left.ToInt64() % right.ToInt64());
		}

		/// <summary>
		/// Equal gives ZeroFlag, less gives SignFlag, and greater gives 0. For -1 against 1, the
		/// signed branch sets SignFlag, while the unsigned branch reads -1 as ulong.MaxValue and
		/// returns 0.
		/// </summary>
		public static StackValue Compare(StackValue left, StackValue right)
		{
			int flags = 0;
			if ((right.GetPosition() & UnsignedFlag) != 0)
			{
				ulong x = left.AsUInt64();
				ulong y = right.AsUInt64();
				if (x == y)
				{
					flags |= ZeroFlag;
				}
				else if (x < y)
				{
					flags |= SignFlag;
				}
			}
			else
			{
				long x = left.ToInt64();
				long y = right.ToInt64();
				if (x == y)
				{
					flags |= ZeroFlag;
				}
				else if (x < y)
				{
					flags |= SignFlag;
				}
			}
			return new Int32Value(flags);
		}

		public override int ToInt32()
		{
			return (int)longValue;
		}

		/// <summary>
		/// Magnitudes above 2^53 lose precision as a double.
		/// </summary>
		public override double AsDouble()
		{
			return longValue;
		}

		public override UIntPtr ToUIntPtr()
		{
			if (UIntPtr.Size == 4)
			{
				return new UIntPtr((uint)longValue);
			}
			return new UIntPtr((ulong)longValue);
		}

		public override float AsFloat()
		{
			return longValue;
		}

		/// <summary>
		/// The unsigned branch fills with zeros, while the signed branch copies the sign bit: -8 by
		/// 1 gives -4 signed, but 0x7FFFFFFFFFFFFFFC unsigned.
		/// </summary>
		public static StackValue ShiftRight(StackValue value, StackValue count)
		{
			if ((count.GetPosition() & UnsignedFlag) != 0)
			{
				return new ArithmeticFallback((long)(value.AsUInt64() >> (count.ToInt32() & 63)));
			}
			return new ArithmeticFallback(value.ToInt64() >> (count.ToInt32() & 63));
		}

		public static StackValue Multiply(StackValue left, StackValue right)
		{
			ulong x = left.AsUInt64();
			ulong y = right.AsUInt64();
			ulong product = x * y;
			ArithmeticFallback result = new ArithmeticFallback((long)product);
			// The -1 branch avoids long.MinValue / -1, which would throw in the division check.
			int flags = 0;
			// Signed overflow: the truncated product divided by x does not give y back.
			if ((long)x == -1L ? (long)y == long.MinValue : x != 0 && (long)product / (long)x != (long)y)
			{
				flags |= OverflowFlag;
			}
			if ((right.GetPosition() & UnsignedFlag) != 0)
			{
				// The 32-bit halves rebuild the upper 64 bits of the full 128-bit product; 2^32 *
				// 2^32 gives high = 1, so the product did not fit.
				ulong xLow = x & 0xFFFFFFFFUL;
				ulong xHigh = x >> 32;
				ulong yLow = y & 0xFFFFFFFFUL;
				ulong yHigh = y >> 32;
				ulong partial = xLow * yLow;
				ulong middle = xHigh * yLow + (partial >> 32);
				ulong carry = middle >> 32;
				middle = (middle & 0xFFFFFFFFUL) + xLow * yHigh;
				ulong high = carry + xHigh * yHigh + (middle >> 32);
				if (high != 0)
				{
					flags |= CarryFlag | OverflowFlag;
				}
			}
			result.SetPosition(flags);
			return result;
		}

		/// <summary>
		/// Returns 2 for zero, 8 when bit 63 is set, and 0 otherwise; never both.
		/// </summary>
		private static int ResultFlags(ulong value)
		{
			if (value == 0)
			{
				return ZeroFlag;
			}
			// Sign is taken from bit 63, as in Add.
			if ((value >> 63) != 0)
			{
				return SignFlag;
			}
			return 0;
		}
	}

	private sealed partial class ByteBlock
	{
		private int length;
		private byte[] data;
	}
}
