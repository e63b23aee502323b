/*
 * Wraps interpreter values behind the NumericValue conversion surface and decodes method signature
 * blobs. BlobReader decodes variable-length unsigned integers from a byte buffer. MethodSignature
 * reads a kind byte, counts and types out of a signature, and maps the kind's low four bits to a
 * calling convention. NativeValue keeps a pointer next to a pointer-sized integer wrapper that
 * serves its conversions, and FieldBinding reads and writes a field through its owner value.
 * CharValue and DoubleValue convert with plain casts, and the static DoubleValue operators turn
 * both operands into doubles first.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
public partial class BlobValueCodec
{
	private sealed partial class BlobReader
	{
		internal enum ElementCode
		{
			Code5 = 5,
			Code15 = 15,
			Code0 = 0,
			Code26 = 26,
			Code20 = 20,
			Code13 = 13,
			Code6 = 6,
			Code2 = 2,
			Code24 = 24,
			Code19 = 19,
			Code8 = 8,
			Code11 = 11,
			Code1 = 1,
			Code32 = 32,
			Code65 = 65,
			Code3 = 3,
			Code12 = 12,
			Code31 = 31,
			Code18 = 18,
			Code27 = 27,
			Code30 = 30,
			Code29 = 29,
			Code14 = 14,
			Code25 = 25,
			Code69 = 69,
			Code10 = 10,
			Code28 = 28,
			Code21 = 21,
			Code22 = 22,
			Code23 = 23,
			Code17 = 17,
			Code9 = 9,
			Code7 = 7,
			Code4 = 4,
			Code16 = 16,
		}

		/// <summary>
		/// The top two bits of the first byte pick the width: clear high bit means one byte, 10
		/// means two bytes, 11 means four bytes, always read big-endian with the marker bits masked
		/// off. The position advances past exactly the bytes consumed, so successive calls walk the
		/// blob in order.
		/// </summary>
		public uint ReadCompressedUInt()
		{
			byte first = buffer[position];
			uint result;
			if ((first & 0x80) == 0)
			{
				result = (uint)(first & 0x7F);
				position += 1;
			}
			else if ((first & 0x40) == 0)
			{
				// Example: bytes 0x81 0x23 give (0x01 << 8) + 0x23 = 0x123, which is 291, and the
				// position moves by 2.
				result = ((uint)(first & 0x3F) << 8) + buffer[position + 1];
				position += 2;
			}
			else
			{
				// No bounds check is made, so a truncated buffer raises IndexOutOfRangeException
				// from the array access.
				result = ((uint)(first & 0x1F) << 24) + ((uint)buffer[position + 1] << 16) + ((uint)buffer[position + 2] << 8) + buffer[position + 3];
				position += 4;
			}
			return result;
		}
	}

	private sealed partial class NativeValue : BoxBase
	{
		/// <summary>
		/// Kept in step with rawPointer by SetRawValue, so every integer and floating conversion
		/// reflects the current pointer.
		/// </summary>
		private NumericValue wrapped;

		private UIntPtr rawPointer;

		public override int ToInt32()
		{
			return wrapped.ToInt32();
		}

		public override byte ToByte()
		{
			return wrapped.ToByte();
		}

		public override ulong ToUInt64()
		{
			return wrapped.ToUInt64();
		}

		public override long ToInt64()
		{
			return wrapped.ToInt64();
		}

		public override short ToInt16()
		{
			return wrapped.ToInt16();
		}

		public override sbyte ToSByte()
		{
			return wrapped.ToSByte();
		}

		public override float ToSingle()
		{
			return wrapped.ToSingle();
		}

		public override object GetRawValue()
		{
			return rawPointer;
		}

		/// <summary>
		/// Picks the wrapper width from the process pointer size. On 32-bit the unchecked cast
		/// turns 0xFFFFFFFF into -1, so signed conversions of a high pointer come out negative.
		/// </summary>
		private static NumericValue CreateWrapped(UIntPtr x)
		{
			if (IntPtr.Size == 4)
			{
				return new Int32Value((int)x.ToUInt32());
			}
			return new Int64Value((long)x.ToUInt64());
		}

		public override IntPtr ToIntPtr()
		{
			return wrapped.ToIntPtr();
		}

		public override double ToDouble()
		{
			return wrapped.ToDouble();
		}

		public override uint ToUInt32()
		{
			return wrapped.ToUInt32();
		}

		public override NumericValue Clone()
		{
			return new NativeValue(rawPointer);
		}

		public override UIntPtr ToUIntPtr()
		{
			return rawPointer;
		}

		/// <summary>
		/// Both fields are replaced together; a value that is not a boxed UIntPtr fails the cast
		/// before either field changes.
		/// </summary>
		public override void SetRawValue(object value)
		{
			rawPointer = (UIntPtr)value;
			wrapped = CreateWrapped(rawPointer);
		}

		public override bool ToBoolean()
		{
			return rawPointer != UIntPtr.Zero;
		}

		/// <summary>
		/// Routes to the 32-bit or 64-bit unsigned conversion to match the pointer size of the
		/// running process.
		/// </summary>
		public static NumericValue BoxValue(NumericValue x)
		{
			if (IntPtr.Size == 4)
			{
				return UInt32Value.FromUInt64(x);
			}
			return UInt64Value.Normalize(x);
		}

		public override ushort ToUInt16()
		{
			return wrapped.ToUInt16();
		}
	}

	private sealed class MethodSignature
	{
		private Type[] parameterTypes;

		private Type returnType;

		/// <summary>
		/// Filled only when bit 0x10 of the kind byte is set; otherwise it keeps its default.
		/// </summary>
		private uint rawHeader;

		private BitValue elementKind;

		public CallingConvention CallConvention
		{
			get
			{
				// Only the low four bits count, so a kind byte of 0x12 still yields StdCall.
				// Values 0 and 5 and above fall back to Winapi.
				switch ((int)elementKind & 0xF)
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

		/// <summary>
		/// The first byte must be the kind, since both the optional header and the layout switch
		/// depend on it. Example: bytes 0x00 0x02 followed by three type entries give kind 0, a
		/// count of 2, then one return type and two parameter types.
		/// </summary>
		public void ParseSignature(byte[] signature, Module module)
		{
			BlobReader reader = new BlobReader(signature);
			elementKind = (BitValue)reader.ReadByte();
			if (((int)elementKind & 0x10) != 0)
			{
				rawHeader = reader.ReadCompressedUInt();
			}
			int kind = (int)elementKind & 0xF;
			switch (kind)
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
				// The count is read before the return type, so the array is sized only after the
				// return type has been consumed.
				uint num = reader.ReadCompressedUInt();
				returnType = reader.ReadType(module);
				parameterTypes = new Type[num];
				for (int i = 0; i < num; i++)
				{
					parameterTypes[i] = reader.ReadType(module);
				}
				return;
			}
			// Kind 6 leaves parameterTypes null, so GetParameterTypes returns null for it.
			case 6:
				returnType = reader.ReadType(module);
				return;
			case 7:
			case 10:
			{
				// Kinds 7 and 10 carry no return type, so ReturnType stays null.
				uint num2 = reader.ReadCompressedUInt();
				parameterTypes = new Type[num2];
				for (int j = 0; j < num2; j++)
				{
					parameterTypes[j] = reader.ReadType(module);
				}
				return;
			}
			default:
				// Any other low-nibble value rejects the blob with this fixed HRESULT and no
				// message.
				throw new COMException(null, unchecked((int)0x80131239));
			}
		}

		public bool IsPrimitiveKind
		{
			get
			{
				// Kind 8 is parsed with a return type like the kinds listed true, yet it reports
				// false here.
				switch ((int)elementKind & 0xF)
				{
				default:
					return false;
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 9:
				case 11:
					return true;
				case 6:
				case 7:
				case 8:
				case 10:
					return false;
				}
			}
		}

		public Type ReturnType => returnType;

		public Type[] GetParameterTypes()
		{
			return parameterTypes;
		}
	}

	private sealed partial class FieldBinding : MemberAccessor
	{
		private NumericValue owner;

		private FieldInfo field;

		public override NumericValue Clone()
		{
			// The clone reuses the same owner and field, so it refers to the same storage rather
			// than copying the value.
			return new FieldBinding(field, owner);
		}

		/// <summary>
		/// The value is never cached; every read and write goes through the owner, so changes made
		/// through the owner are seen at once.
		/// </summary>
		public override object GetRawValue()
		{
			return owner.GetFieldValue(field);
		}

		public override Type GetValueType()
		{
			return field.FieldType;
		}

		public override void SetRawValue(object x)
		{
			owner.SetFieldValue(field, x);
		}
	}

	private sealed partial class CharValue : NumericValue
	{
		private char charValue;

		public override short ToInt16()
		{
			return (short)charValue;
		}

		public override NumericValue Clone()
		{
			return new CharValue(charValue);
		}

		/// <summary>
		/// Widens to a 32-bit integer, so arithmetic on a char operates on its code point.
		/// </summary>
		public override BoxBase ToPrimitive()
		{
			return new Int32Value(ToInt32());
		}

		public override object GetRawValue()
		{
			return charValue;
		}

		/// <summary>
		/// Truncates to the low byte: a code point of 0x100 gives 0 here and in ToByte.
		/// </summary>
		public override sbyte ToSByte()
		{
			return (sbyte)charValue;
		}

		public override void SetRawValue(object x)
		{
			// Convert.ToChar accepts numbers only within 0 to 65535 and strings of length one;
			// anything else throws, leaving the old value in place.
			charValue = Convert.ToChar(x);
		}

		public override int ToInt32()
		{
			return charValue;
		}

		public override ushort ToUInt16()
		{
			return charValue;
		}

		public override byte ToByte()
		{
			return (byte)charValue;
		}

		public override uint ToUInt32()
		{
			return charValue;
		}
	}

	private sealed partial class DoubleValue : BoxBase
	{
		private double doubleValue;

		public override void SetRawValue(object value)
		{
			doubleValue = (double)value;
		}

		public override IntPtr ToIntPtr()
		{
			// Truncates toward zero through int on 32-bit, so 3.9 becomes 3 and -3.9 becomes -3.
			long value = ((IntPtr.Size != 4) ? ((long)doubleValue) : ((int)doubleValue));
			return new IntPtr(value);
		}

		public static NumericValue Negate(NumericValue x)
		{
			double value = -x.ToDouble();
			return new DoubleValue(value);
		}

		public static NumericValue UnaryPlus(NumericValue value)
		{
			double result = value.ToDouble();
			return new DoubleValue(result);
		}

		public override Type GetValueType()
		{
			return typeof(double);
		}

		public static NumericValue FromUInt64(NumericValue x)
		{
			ulong num = x.ToUInt64();
			// The low bit of the stored int decides signedness: for ulong.MaxValue, set gives
			// about 1.8E19, clear reinterprets it as long and gives -1.0.
			double value = (((x.GetStoredInt() & 1) != 0) ? ((double)num) : ((long)num));
			return new DoubleValue(value);
		}

		public override long ToInt64()
		{
			return (long)doubleValue;
		}

		public override UIntPtr ToUIntPtr()
		{
			UIntPtr result = ((IntPtr.Size != 4) ? new UIntPtr((ulong)doubleValue) : new UIntPtr((uint)doubleValue));
			return result;
		}

		public override NumericValue Clone()
		{
			return new DoubleValue(doubleValue);
		}

		public override char ToChar()
		{
			// Goes through ushort so the result is the truncated code unit, 65.7 becoming 'A'.
			return (char)(ushort)doubleValue;
		}

		public override short ToInt16()
		{
			return (short)doubleValue;
		}

		public override object GetRawValue()
		{
			return doubleValue;
		}

		public static NumericValue Add(NumericValue x, NumericValue y)
		{
			double num = x.ToDouble();
			double other = y.ToDouble();
			return new DoubleValue(num + other);
		}

		public static NumericValue Remainder(NumericValue x, NumericValue y)
		{
			double num = x.ToDouble();
			double other = y.ToDouble();
			// The result keeps the dividend's sign: -7 % 3 gives -1. A zero divisor gives NaN, not
			// an exception.
			return new DoubleValue(num % other);
		}

		/// <summary>
		/// Returns flag 2 for equal, 32 for less than, and 0 otherwise, which covers both greater
		/// than and any NaN operand. Example: 1.0 against 2.0 gives 32.
		/// </summary>
		public static NumericValue CompareValues(NumericValue x, NumericValue y)
		{
			double left = x.ToDouble();
			double right = y.ToDouble();
			int flags = 0;
			if (left == right)
			{
				flags = 2;
			}
			else if (left < right)
			{
				flags = 32;
			}
			return new Int32Value(flags);
		}

		public override ushort ToUInt16()
		{
			return (ushort)doubleValue;
		}

		public static NumericValue Multiply(NumericValue x, NumericValue y)
		{
			double num = x.ToDouble();
			double other = y.ToDouble();
			return new DoubleValue(num * other);
		}

		public override float ToSingle()
		{
			return (float)doubleValue;
		}

		public override byte ToByte()
		{
			return (byte)doubleValue;
		}

		public override double ToDouble()
		{
			return doubleValue;
		}

		public static NumericValue Divide(NumericValue x, NumericValue y)
		{
			double num = x.ToDouble();
			double other = y.ToDouble();
			// Division by zero follows double rules and yields an infinity or NaN instead of
			// throwing.
			return new DoubleValue(num / other);
		}

		public override ulong ToUInt64()
		{
			return (ulong)doubleValue;
		}

		public override sbyte ToSByte()
		{
			return (sbyte)doubleValue;
		}
	}
}
