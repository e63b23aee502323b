/*
 * Models evaluation-stack values: 32-bit integers, object references, unmanaged pointers and
 * enums, each able to load, store, clone and convert itself to other numeric widths. The static
 * integer helpers always build a fresh Int32Value, and some record status bits through
 * SetStoredInt. Status bit 16 on the right operand switches division, remainder and right shift to
 * unsigned. EnumBox keeps the enum itself for Load and a numeric wrapper for every conversion.
 * ByteReader walks an instruction byte array, advancing by one, two or four bytes per read.
 */
using System;
using System.Reflection;

public partial class ILDecoder
{
	private sealed partial class Int32Value : Boxed
	{
		/// <summary>
		/// Keeps the low 32 bits of the operand's 64-bit view and sets status bit 32 when that view
		/// exceeds int.MaxValue. For example, raw 0x1_0000_0005 yields 5 with bit 32, and an
		/// Int32Value of -1 reads as 0xFFFFFFFF here, so it also gets bit 32.
		/// </summary>
		public static StackValue Normalize(StackValue value)
		{
			ulong raw = value.AsUInt64();
			int flags = 0;
			if (raw > int.MaxValue)
			{
				flags |= 32;
			}
			value = new Int32Value((int)raw);
			value.SetStoredInt(flags);
			return value;
		}

		public static StackValue Remainder(StackValue left, StackValue right)
		{
			// Only the right operand's bit 16 selects unsigned arithmetic. A zero divisor throws
			// DivideByZeroException on either path.
			if ((right.GetStoredInt() & 16) != 0)
			{
				uint dividend = left.AsUInt32();
				uint divisor = right.AsUInt32();
				return new Int32Value((int)(dividend % divisor));
			}
			int signedDividend = left.AsInt32();
			int signedDivisor = right.AsInt32();
			return new Int32Value(signedDividend % signedDivisor);
		}

		public override object Load()
		{
			return intValue;
		}

		public static StackValue Divide(StackValue left, StackValue right)
		{
			// Unsigned example: -8 (0xFFFFFFF8) / 2 gives 0x7FFFFFFC, while the signed path gives
			// -4. int.MinValue / -1 throws OverflowException.
			if ((right.GetStoredInt() & 16) != 0)
			{
				uint dividend = left.AsUInt32();
				uint divisor = right.AsUInt32();
				return new Int32Value((int)(dividend / divisor));
			}
			int signedDividend = left.AsInt32();
			int signedDivisor = right.AsInt32();
			return new Int32Value(signedDividend / signedDivisor);
		}

		public override ulong AsUInt64()
		{
			// Zero-extends, so -1 becomes 4294967295 rather than sign-extending.
			return (uint)intValue;
		}

		/// <summary>
		/// Complements both operands before combining, so the result is ~a &amp; ~b; for example,
		/// 0x0F and 0xF0 give 0xFFFFFF00. Bit 2 marks a zero result and bit 4 a set top bit; they
		/// are exclusive because zero has no top bit.
		/// </summary>
		public static StackValue BitwiseAnd(StackValue left, StackValue right)
		{
			uint first = ~left.AsUInt32();
			uint second = ~right.AsUInt32();
			uint result = first & second;
			Int32Value value = new Int32Value((int)result);
			int flags = 0;
			if (result == 0)
			{
				flags |= 2;
			}
			else if ((result >> 31) != 0)
			{
				flags |= 4;
			}
			value.SetStoredInt(flags);
			return value;
		}

		public override uint AsUInt32()
		{
			return (uint)intValue;
		}

		public override byte AsByte()
		{
			return (byte)intValue;
		}

		public override float AsSingle()
		{
			// Converting to float loses precision above 2^24, so 16777217 becomes 16777216.
			return intValue;
		}

		public override sbyte AsSByte()
		{
			return (sbyte)intValue;
		}

		public override Type GetValueType()
		{
			return typeof(int);
		}

		public override ushort AsUInt16()
		{
			return (ushort)intValue;
		}

		public static StackValue ShiftLeft(StackValue left, StackValue right)
		{
			int value = left.AsInt32();
			int count = right.AsInt32();
			// The count is masked to 0..31, so a count of 33 shifts by 1.
			return new Int32Value(value << (count & 31));
		}

		public override IntPtr AsNativeInt()
		{
			return new IntPtr(intValue);
		}

		/// <summary>
		/// Copies the status bits too, so a cloned right operand still carries the bit 16 that
		/// selects unsigned division and shifts.
		/// </summary>
		public override StackValue Clone()
		{
			Int32Value copy = new Int32Value(intValue);
			copy.SetStoredInt(GetStoredInt());
			return copy;
		}

		public override int AsInt32()
		{
			return intValue;
		}

		public override UIntPtr AsNativeUInt()
		{
			return new UIntPtr((uint)intValue);
		}

		/// <summary>
		/// Bit 32 is set when both inputs share a sign that the sum lacks: 0x7FFFFFFF + 1 gives
		/// 0x80000000 with bit 32. Bit 1 is the unsigned carry out of bit 31: 0xFFFFFFFF + 1 gives
		/// 0 with bit 1 and no bit 32.
		/// </summary>
		public static StackValue Add(StackValue left, StackValue right)
		{
			uint first = left.AsUInt32();
			uint second = right.AsUInt32();
			uint sum = first + second;
			Int32Value result = new Int32Value((int)sum);
			int flags = 0;
			if (((first ^ sum) & (second ^ sum) & 0x80000000u) != 0)
			{
				flags |= 32;
			}
			if (((first ^ ((first ^ second) & (second ^ sum))) & 0x80000000u) != 0)
			{
				flags |= 1;
			}
			result.SetStoredInt(flags);
			return result;
		}

		public override long AsInt64()
		{
			return intValue;
		}

		public override void Store(object value)
		{
			// Convert.ToInt32 returns 0 for null and throws OverflowException for values outside
			// the int range.
			intValue = Convert.ToInt32(value);
		}

		public static StackValue ShiftRight(StackValue left, StackValue right)
		{
			// Unsigned shifts fill with zeros (0xFFFFFFF8 >> 1 is 0x7FFFFFFC). The signed path
			// copies the sign bit (-8 >> 1 is -4).
			if ((right.GetStoredInt() & 16) != 0)
			{
				uint unsignedValue = left.AsUInt32();
				int unsignedCount = right.AsInt32();
				return new Int32Value((int)(unsignedValue >> (unsignedCount & 31)));
			}
			int value = left.AsInt32();
			int count = right.AsInt32();
			return new Int32Value(value >> (count & 31));
		}

		public override bool AsBoolean()
		{
			// Any nonzero value, negatives included, is true.
			return (uint)intValue > 0u;
		}

		/// <summary>
		/// Computes ~a | ~b, so only two all-ones operands give 0 and bit 2; otherwise bit 4
		/// follows the top bit.
		/// </summary>
		public static StackValue BitwiseOr(StackValue left, StackValue right)
		{
			uint first = ~left.AsUInt32();
			uint second = ~right.AsUInt32();
			uint result = first | second;
			Int32Value value = new Int32Value((int)result);
			int flags = 0;
			if (result == 0)
			{
				flags |= 2;
			}
			else if ((result >> 31) != 0)
			{
				flags |= 4;
			}
			value.SetStoredInt(flags);
			return value;
		}

		public Int32Value(int value)
		{
			intValue = value;
		}
	}

	private sealed partial class BoxedValue2 : Boxed
	{
		private object storedObject;

		public override object Load()
		{
			return storedObject;
		}

		public override Type GetValueType()
		{
			return typeof(object);
		}

		public override void Store(object value)
		{
			storedObject = value;
		}

		/// <summary>
		/// Compares by reference, so two separately boxed equal ints do not match. The flags become
		/// the returned integer's value, not its status bits. 2 means the same reference, 4 means
		/// only the left is null, and 0 covers the rest, including a null right side.
		/// </summary>
		public static StackValue CompareValues(StackValue left, StackValue right)
		{
			object first = left.Load();
			object second = right.Load();
			int flags = 0;
			if (first == second)
			{
				flags |= 2;
			}
			else if (first == null)
			{
				flags |= 4;
			}
			return new Int32Value(flags);
		}

		public override StackValue Clone()
		{
			return new BoxedValue2(storedObject);
		}
	}

	private abstract class IIntHolder
	{
		public abstract void SetPosition(int position);

		public abstract int GetPosition();

		protected IIntHolder()
		{
		}
	}

	private sealed class ByteReader
	{
		private int position;

		private byte[] buffer;

		/// <summary>
		/// A clear top bit gives one byte holding 7 bits. A 10 prefix gives two big-endian bytes
		/// holding 14 bits, so 0x81 0x23 reads 0x123. Anything else reads four bytes.
		/// </summary>
		public uint ReadUInt32()
		{
			byte first = buffer[position];
			if ((first & 0x80) == 0)
			{
				uint single = (uint)(buffer[position] & 0x7F);
				position += 1;
				return single;
			}
			if ((first & 0x40) == 0)
			{
				uint twoBytes = (uint)(((first & 0x3F) << 8) + buffer[position + 1]);
				position += 2;
				return twoBytes;
			}
			// Keeps 29 bits through mask 0x1F; for example, 0xC0 0x00 0x40 0x00 reads 0x4000. A
			// truncated buffer throws IndexOutOfRangeException, and position is then left
			// unchanged.
			int fourBytes = ((first & 0x1F) << 24) + (buffer[position + 1] << 16) + (buffer[position + 2] << 8) + buffer[position + 3];
			position += 4;
			return (uint)fourBytes;
		}

		public byte ReadByte()
		{
			// Returns the byte at the old position and leaves position on the next byte.
			int current = position;
			position = current + 1;
			return buffer[current];
		}

		internal enum ByteTag
		{
			Tag24 = 24,
			Tag1 = 1,
			Tag7 = 7,
			Tag22 = 22,
			Tag32 = 32,
			Tag10 = 10,
			Tag23 = 23,
			Tag25 = 25,
			Tag9 = 9,
			Tag27 = 27,
			Tag65 = 65,
			Tag69 = 69,
			Tag30 = 30,
			Tag13 = 13,
			Tag16 = 16,
			Tag15 = 15,
			Tag3 = 3,
			Tag6 = 6,
			Tag8 = 8,
			Tag0 = 0,
			Tag4 = 4,
			Tag17 = 17,
			Tag21 = 21,
			Tag12 = 12,
			Tag31 = 31,
			Tag11 = 11,
			Tag26 = 26,
			Tag5 = 5,
			Tag19 = 19,
			Tag2 = 2,
			Tag28 = 28,
			Tag29 = 29,
			Tag20 = 20,
			Tag14 = 14,
			Tag18 = 18
		}
	}

	private sealed class PointerValue : StackValue
	{
		private Type valueType;

		private object storedObject;

		/// <summary>
		/// A null stored object maps to IntPtr.Zero. Otherwise it must be a boxed
		/// System.Reflection.Pointer for Pointer.Unbox to yield its address.
		/// </summary>
		public override unsafe Boxed ToValueBase()
		{
			IntPtr pointer;
			if (storedObject != null)
			{
				pointer = new IntPtr(Pointer.Unbox(storedObject));
			}
			else
			{
				pointer = IntPtr.Zero;
			}
			return new BinaryOperations(pointer);
		}

		public override void Store(object value)
		{
			storedObject = value;
		}

		public override Type GetValueType()
		{
			return valueType;
		}

		public override object Load()
		{
			return storedObject;
		}

		public override StackValue Clone()
		{
			// The new wrapper refers to the same stored object and type.
			return new PointerValue(storedObject, valueType);
		}

		public PointerValue(object value, Type type)
		{
			storedObject = value;
			valueType = type;
		}
	}

	private sealed partial class EnumBox : Boxed
	{
		private StackValue inner;

		private Enum enumValue;

		public override ushort AsUInt16()
		{
			return inner.AsUInt16();
		}

		public override Type GetValueType()
		{
			return enumValue.GetType();
		}

		public override float AsSingle()
		{
			return inner.AsSingle();
		}

		/// <summary>
		/// Rejects null and rebuilds the numeric wrapper, keeping the two fields in step; a
		/// non-enum value throws InvalidCastException.
		/// </summary>
		public override void Store(object value)
		{
			if (value == null)
			{
				throw new ArgumentException();
			}
			enumValue = (Enum)value;
			inner = WrapEnum(enumValue);
		}

		public override byte AsByte()
		{
			return inner.AsByte();
		}

		public override double AsDouble()
		{
			return inner.AsDouble();
		}

		public override uint AsUInt32()
		{
			return inner.AsUInt32();
		}

		public override sbyte AsSByte()
		{
			return inner.AsSByte();
		}

		public override IntPtr AsNativeInt()
		{
			long value;
			// Picks the 64-bit reading in a 64-bit process, so the value fits IntPtr's width.
			if (IntPtr.Size != 4)
			{
				value = AsInt64();
			}
			else
			{
				value = AsInt32();
			}
			return new IntPtr(value);
		}

		public override UIntPtr AsNativeUInt()
		{
			ulong value;
			if (IntPtr.Size != 4)
			{
				value = AsUInt64();
			}
			else
			{
				value = AsUInt32();
			}
			return new UIntPtr(value);
		}

		public override object Load()
		{
			return enumValue;
		}

		public override short AsInt16()
		{
			return inner.AsInt16();
		}

		private static StackValue WrapEnum(Enum value)
		{
			// Unsigned underlying types are reinterpreted, not range-checked: a uint enum of
			// 0xFFFFFFFF becomes Int32Value -1. Any other type code throws
			// InvalidOperationException.
			switch (value.GetTypeCode())
			{
			case TypeCode.Byte:
			case TypeCode.UInt16:
			case TypeCode.UInt32:
				return new Int32Value((int)Convert.ToUInt32(value));
			case TypeCode.SByte:
			case TypeCode.Int16:
			case TypeCode.Int32:
				return new Int32Value(Convert.ToInt32(value));
			case TypeCode.UInt64:
				return new Int64Value((long)Convert.ToUInt64(value));
			case TypeCode.Int64:
				return new Int64Value(Convert.ToInt64(value));
			}
			throw new InvalidOperationException();
		}

		public override ulong AsUInt64()
		{
			return inner.AsUInt64();
		}
	}
}
