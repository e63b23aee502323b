/*
 * Defines the interpreter's stack values. Every conversion helper in the abstract StackValue goes
 * through Load. One wrapper puts memory barriers around each access to an inner value, and a pair
 * mirrors its stores into a second value. Static helpers do 64-bit arithmetic. Field access works
 * on boxed structs, or on a struct copied out of native memory when the loaded value is an
 * address. Each value carries an int flag word: flag 16 selects unsigned or single-precision
 * paths, and results report conditions with flags 32, 2 and 1.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

public partial class ILDecoder
{
	private sealed partial class SlotTable : IIntHolder
	{
		/// <summary>
		/// Pushes the index of every item whose primary key equals position, in ascending order.
		/// With duplicates, the last index pushed is the highest match, and nothing is pushed when
		/// there is no match.
		/// </summary>
		public override void SetPosition(int position)
		{
			for (int i = 0; i < items.Count; i++)
			{
				if (items[i].GetPrimaryKey() == position)
				{
					indexStack.Push(i);
				}
			}
		}

		/// <summary>
		/// Finds or creates the entry for the (ElementId, LogicalId) key pair, then appends the
		/// register triple to it. Repeated calls with the same keys add to one entry.
		/// </summary>
		public void AssignSlot(int ElementId, int LogicalId, byte InputRegister, int OutputRegister, int Address)
		{
			SlotEntry entry = null;
			for (int i = 0; i < items.Count; i++)
			{
				SlotEntry candidate = items[i];
				if (candidate.GetPrimaryKey() == ElementId && candidate.GetSecondaryKey() == LogicalId)
				{
					entry = candidate;
					break;
				}
			}
			// A new entry goes before the first item it compares less than, so the list stays
			// sorted by CompareKeys. If it is not less than any item, it is appended at the end.
			if (entry == null)
			{
				entry = new SlotEntry(ElementId, LogicalId);
				bool inserted = false;
				for (int i = 0; i < items.Count; i++)
				{
					if (entry.CompareKeys(items[i]) < 0)
					{
						items.Insert(i, entry);
						inserted = true;
						break;
					}
				}
				if (!inserted)
				{
					items.Add(entry);
				}
			}
			entry.AddEntry(InputRegister, OutputRegister, Address);
		}
	}

	private abstract class StackValue
	{
		/// <summary>
		/// Flag word read through GetStoredInt. ToIntValue, Divide and Remainder test its 16 flag
		/// on an operand to pick a path.
		/// </summary>
		private int storedInt;

		public abstract void Store(object value);

		public abstract object Load();

		public abstract StackValue Clone();

		public virtual bool IsDefault()
		{
			return false;
		}

		public virtual Type GetValueType()
		{
			throw new InvalidOperationException();
		}

		public virtual short AsInt16()
		{
			return Convert.ToInt16(Load());
		}

		/// <summary>
		/// If the loaded value is a primitive but the field belongs to a struct, the primitive is
		/// treated as a native address. The struct is copied from that memory and the field is read
		/// from the copy. Primitives other than nint make AsNativeInt throw.
		/// </summary>
		public virtual object ReadField(FieldInfo field)
		{
			object obj = Load();
			if (obj != null && field.DeclaringType.IsValueType && obj.GetType().IsPrimitive)
			{
				obj = Marshal.PtrToStructure(AsNativeInt(), field.DeclaringType);
			}
			return field.GetValue(obj);
		}

		public virtual ulong AsUInt64()
		{
			return Convert.ToUInt64(Load());
		}

		protected StackValue()
		{
		}

		public virtual byte AsByte()
		{
			return Convert.ToByte(Load());
		}

		public virtual double AsDouble()
		{
			return Convert.ToDouble(Load());
		}

		public virtual int GetStoredInt()
		{
			return storedInt;
		}

		public virtual bool AsBoolean()
		{
			return Convert.ToBoolean(Load());
		}

		public virtual nint AsNativeInt()
		{
			object obj = Load();
			if (obj != null && obj.GetType() == typeof(nint))
			{
				return (nint)obj;
			}
			throw new InvalidOperationException();
		}

		public virtual ushort AsUInt16()
		{
			return Convert.ToUInt16(Load());
		}

		public virtual Boxed ToValueBase()
		{
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Returns an Int32Value holding only a flag: 32 when the operand is NaN or infinite,
		/// otherwise 0. Flag 16 on the operand selects a single-precision test instead of a double
		/// one.
		/// </summary>
		public static StackValue ToIntValue(StackValue value)
		{
			int flags = 0;
			if ((value.GetStoredInt() & 16) != 0)
			{
				float single = value.AsSingle();
				if (float.IsNaN(single) || float.IsInfinity(single))
				{
					flags |= 32;
				}
			}
			else
			{
				double number = value.AsDouble();
				if (double.IsNaN(number) || double.IsInfinity(number))
				{
					flags |= 32;
				}
			}
			return new Int32Value(flags);
		}

		/// <summary>
		/// Returns flag 2 when the loaded object is null or assignable to targetType, and 0
		/// otherwise. For example, a boxed int tested against object gives 2.
		/// </summary>
		public static StackValue CastTo(StackValue value, Type targetType)
		{
			int flags = 0;
			object obj = value.Load();
			if (obj == null)
			{
				flags |= 2;
			}
			else
			{
				Type type = obj.GetType();
				if (type == targetType || targetType.IsAssignableFrom(type))
				{
					flags |= 2;
				}
			}
			return new Int32Value(flags);
		}

		public virtual void WriteField(FieldInfo field, object value)
		{
			object obj = Load();
			if (obj != null && field.DeclaringType.IsValueType && obj.GetType().IsPrimitive)
			{
				obj = Marshal.PtrToStructure(AsNativeInt(), field.DeclaringType);
			}
			// On a boxed struct, SetValue changes only the boxed copy. It is stored back below so
			// the change is not lost. After a native-address read, the boxed struct replaces the
			// address in this value.
			field.SetValue(obj, value);
			if (obj is ValueType)
			{
				Store(obj);
			}
		}

		public virtual sbyte AsSByte()
		{
			return Convert.ToSByte(Load());
		}

		public virtual uint AsUInt32()
		{
			return Convert.ToUInt32(Load());
		}

		public virtual float AsSingle()
		{
			return Convert.ToSingle(Load());
		}

		public virtual int AsInt32()
		{
			return Convert.ToInt32(Load());
		}

		public virtual void SetStoredInt(int value)
		{
			storedInt = value;
		}

		public virtual char AsChar()
		{
			return Convert.ToChar(Load());
		}

		public virtual long AsInt64()
		{
			return Convert.ToInt64(Load());
		}

		public virtual nuint AsNativeUInt()
		{
			object obj = Load();
			if (obj != null && obj.GetType() == typeof(nuint))
			{
				return (nuint)obj;
			}
			throw new InvalidOperationException();
		}
	}

	private sealed class BoxedValue3 : Boxed
	{
		private StackValue inner;

		public override bool IsDefault()
		{
			return inner.IsDefault();
		}

		public override StackValue Clone()
		{
			throw new InvalidOperationException();
		}

		/// <summary>
		/// The full barrier comes before every write and after every read, so no access to inner
		/// moves across it. IsDefault and GetValueType pass straight through without a barrier.
		/// </summary>
		public override void Store(object value)
		{
			Thread.MemoryBarrier();
			inner.Store(value);
		}

		public override int AsInt32()
		{
			int result = inner.AsInt32();
			Thread.MemoryBarrier();
			return result;
		}

		public override uint AsUInt32()
		{
			uint result = inner.AsUInt32();
			Thread.MemoryBarrier();
			return result;
		}

		public override float AsSingle()
		{
			float result = inner.AsSingle();
			Thread.MemoryBarrier();
			return result;
		}

		public override long AsInt64()
		{
			long result = inner.AsInt64();
			Thread.MemoryBarrier();
			return result;
		}

		public override byte AsByte()
		{
			byte result = inner.AsByte();
			Thread.MemoryBarrier();
			return result;
		}

		public override object Load()
		{
			object result = inner.Load();
			Thread.MemoryBarrier();
			return result;
		}

		public override void WriteField(FieldInfo field, object value)
		{
			Thread.MemoryBarrier();
			inner.WriteField(field, value);
		}

		public override bool AsBoolean()
		{
			bool result = inner.AsBoolean();
			Thread.MemoryBarrier();
			return result;
		}

		public override ushort AsUInt16()
		{
			ushort result = inner.AsUInt16();
			Thread.MemoryBarrier();
			return result;
		}

		public override sbyte AsSByte()
		{
			sbyte result = inner.AsSByte();
			Thread.MemoryBarrier();
			return result;
		}

		public override object ReadField(FieldInfo field)
		{
			object result = inner.ReadField(field);
			Thread.MemoryBarrier();
			return result;
		}

		public override ulong AsUInt64()
		{
			ulong result = inner.AsUInt64();
			Thread.MemoryBarrier();
			return result;
		}

		public override Type GetValueType()
		{
			return inner.GetValueType();
		}

		public override double AsDouble()
		{
			double result = inner.AsDouble();
			Thread.MemoryBarrier();
			return result;
		}

		public override short AsInt16()
		{
			short result = inner.AsInt16();
			Thread.MemoryBarrier();
			return result;
		}
	}

	private sealed partial class PairValue : AccessorBase
	{
		private StackValue first;

		private StackValue second;

		public override StackValue Clone()
		{
			return new PairValue(second, first);
		}

		public override object Load()
		{
			return second.Load();
		}

		public override Type GetValueType()
		{
			return second.GetValueType();
		}

		/// <summary>
		/// Second receives the value first, and first is then given whatever second loads back.
		/// Both therefore hold second's form of the value after any conversion second applies.
		/// </summary>
		public override void Store(object value)
		{
			second.Store(value);
			first.Store(second.Load());
		}
	}

	private sealed partial class Int64Value : Boxed
	{
		private long value;

		public static StackValue ShiftLeft(StackValue left, StackValue right)
		{
			long number = left.AsInt64();
			// The shift count is masked to six bits, so a count of 65 shifts by 1.
			int shift = right.AsInt32() & 63;
			return new Int64Value(number << shift);
		}

		/// <summary>
		/// Flag 16 on the divisor selects unsigned division, and the quotient is then reinterpreted
		/// as long. A zero divisor throws DivideByZeroException on either path.
		/// </summary>
		public static StackValue Divide(StackValue left, StackValue right)
		{
			long result;
			if ((right.GetStoredInt() & 16) != 0)
			{
				result = (long)(left.AsUInt64() / right.AsUInt64());
			}
			else
			{
				result = left.AsInt64() / right.AsInt64();
			}
			return new Int64Value(result);
		}

		public static StackValue Add(StackValue left, StackValue right)
		{
			// Both operands are read as unsigned, so the sum is formed without sign handling and
			// then stored as long bits.
			ulong leftValue = left.AsUInt64();
			ulong rightValue = right.AsUInt64();
			ulong sum = leftValue + rightValue;
			Int64Value result = new Int64Value((long)sum);
			int flags = 0;
			if (((leftValue ^ sum) & (rightValue ^ sum) & 0x8000000000000000UL) != 0)
			{
				flags |= 32;
			}
			if (((leftValue ^ ((leftValue ^ rightValue) & (rightValue ^ sum))) & 0x8000000000000000UL) != 0)
			{
				flags |= 1;
			}
			result.SetStoredInt(flags);
			return result;
		}

		public static StackValue Remainder(StackValue left, StackValue right)
		{
			if ((right.GetStoredInt() & 16) != 0)
			{
				ulong unsignedResult = left.AsUInt64() % right.AsUInt64();
				return new Int64Value((long)unsignedResult);
			}
			// The signed remainder takes the sign of the dividend: -7 % 3 gives -1.
			long signedResult = left.AsInt64() % right.AsInt64();
			return new Int64Value(signedResult);
		}

		public override short AsInt16()
		{
			// Keeps only the low 16 bits: 70000 becomes 4464.
			return (short)value;
		}

		public override float AsSingle()
		{
			// The implicit conversion to float can lose precision above 2^24, so 16777217 becomes
			// 16777216.
			return value;
		}
	}
}
