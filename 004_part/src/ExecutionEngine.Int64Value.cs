/*
 * Wraps integers for an execution engine: a 32-bit unsigned value, a 64-bit value, and a holder
 * that accepts null or boxed value types. Each static helper on Int64Value reads its IValue
 * operands through ToUInt64 or ToInt64, computes the result and returns a new value object, so the
 * inputs are not changed. Where status bits are produced, they are written onto the result through
 * SetIndex. In Divide, Remainder, ShiftRight and CompareTo, bit 0 of the right operand's index
 * chooses unsigned arithmetic; otherwise signed arithmetic is used. The conversion overrides
 * truncate or reinterpret the stored bits.
 */
using System;

public partial class ExecutionEngine {
		private sealed partial class UInt32Value : ExecutionEngine.IValue {
			/// <summary>
			/// Narrows to 32 bits and sets flag 2 when the value does not fit. The unsigned limit
			/// applies if bit 0 of the source index is set, and the signed limit otherwise. Raw
			/// 2147483648 with bit 0 clear sets the flag and yields -2147483648; with bit 0 set, no
			/// flag is set.
			/// </summary>
			public static ExecutionEngine.IValue WrapAsInt32(ExecutionEngine.IValue value) {
				ulong raw = value.ToUInt64();
				int flags = 0;
				if ((value.GetIndex() & 1) != 0) {
					if (raw > uint.MaxValue) {
						flags |= 2;
					}
				} else if (raw > int.MaxValue) {
					flags |= 2;
				}
				ExecutionEngine.IValue result = new ExecutionEngine.Int32Value((int)raw);
				result.SetIndex(flags);
				return result;
			}

			/// <summary>
			/// Reinterprets the bits, so 4294967295 becomes -1.
			/// </summary>
			public override int ToInt32() {
				return (int)uintValue;
			}

			public override object GetValue() {
				return uintValue;
			}

			public override sbyte ToSByte() {
				return (sbyte)uintValue;
			}

			public override ushort ToUInt16() {
				return (ushort)uintValue;
			}

			public override ExecutionEngine.ValueBase ToSigned() {
				return new ExecutionEngine.Int32Value(ToInt32());
			}

			public override ExecutionEngine.IValue Clone() {
				return new ExecutionEngine.UInt32Value(uintValue);
			}

			public override uint ToUInt32() {
				return uintValue;
			}

			public UInt32Value(uint value) {
				uintValue = value;
			}
		}

		/// <summary>
		/// Holds a signed 64-bit value; the static operators build new instances rather than
		/// changing their operands.
		/// </summary>
		private sealed class Int64Value : ExecutionEngine.ValueBase {
			private long int64Value;

			public override uint ToUInt32() {
				return (uint)int64Value;
			}

			public static ExecutionEngine.IValue ShiftLeft(ExecutionEngine.IValue value, ExecutionEngine.IValue count) {
				long left = value.ToInt64();
				// Only the low six bits of the count are used, so a count of 65 shifts by 1.
				int shift = count.ToInt32() & 63;
				return new ExecutionEngine.Int64Value(left << shift);
			}

			public static ExecutionEngine.IValue BitwiseNor(ExecutionEngine.IValue left, ExecutionEngine.IValue right) {
				// The result is the complement of OR. Flag 4 marks a zero result and flag 32 marks
				// a set bit 63; the two are exclusive. Operands 0 and 0 give all ones, which sets
				// flag 32.
				ulong bits = ~left.ToUInt64() & ~right.ToUInt64();
				ExecutionEngine.Int64Value result = new ExecutionEngine.Int64Value((long)bits);
				int flags = 0;
				if (bits == 0ul) {
					flags |= 4;
				} else if ((bits >> 63) != 0ul) {
					flags |= 32;
				}
				result.SetIndex(flags);
				return result;
			}

			public override byte ToByte() {
				return (byte)int64Value;
			}

			public override char ToChar() {
				return (char)int64Value;
			}

			public override bool ToBoolean() {
				return int64Value != 0L;
			}

			public override float ToSingle() {
				return int64Value;
			}

			public static ExecutionEngine.IValue NorLoop(ExecutionEngine.IValue left, ExecutionEngine.IValue right) {
				// The result is the complement of AND. Two all-ones operands give 0, which sets
				// flag 4.
				ulong bits = ~left.ToUInt64() | ~right.ToUInt64();
				ExecutionEngine.Int64Value result = new ExecutionEngine.Int64Value((long)bits);
				int flags = 0;
				if (bits == 0ul) {
					flags |= 4;
				} else if ((bits >> 63) != 0ul) {
					flags |= 32;
				}
				result.SetIndex(flags);
				return result;
			}

			public static ExecutionEngine.IValue Divide(ExecutionEngine.IValue left, ExecutionEngine.IValue right) {
				// A zero divisor throws DivideByZeroException on either path. For the same bits -8
				// and 2, the signed path gives -4 and the unsigned path gives 0x7FFFFFFFFFFFFFFC.
				if ((right.GetIndex() & 1) != 0) {
					ulong dividend = left.ToUInt64();
					ulong divisor = right.ToUInt64();
					return new ExecutionEngine.Int64Value((long)(dividend / divisor));
				}
				long signedDividend = left.ToInt64();
				long signedDivisor = right.ToInt64();
				return new ExecutionEngine.Int64Value(signedDividend / signedDivisor);
			}

			public override long ToInt64() {
				return int64Value;
			}

			public override nuint ToUIntPtr() {
				// On 4-byte pointers, the value is cut to 32 bits and zero-extended, so
				// 0x100000005 becomes 5.
				long value = System.UIntPtr.Size != 4 ? int64Value : (uint)int64Value;
				return new System.UIntPtr((ulong)value);
			}

			public static ExecutionEngine.IValue Add(ExecutionEngine.IValue left, ExecutionEngine.IValue right) {
				const ulong flagMask = 0x8000000000000000ul;
				ulong first = left.ToUInt64();
				ulong second = right.ToUInt64();
				// For long.MaxValue + 1 the sum is 0x8000000000000000, which sets flag 2 but not
				// flag 64. For all ones + 1 the sum is 0, which sets flag 64 but not flag 2.
				ulong sum = first + second;
				ExecutionEngine.Int64Value result = new ExecutionEngine.Int64Value((long)sum);
				int flags = 0;
				// Flag 2 is set when bit 63 of both operands differs from bit 63 of the sum.
				if (((first ^ sum) & (second ^ sum) & flagMask) != 0ul) {
					flags |= 2;
				}
				// Flag 64 is taken from bit 63 of the carry chain: a ^ ((a ^ b) & (b ^ sum)).
				if (((first ^ ((first ^ second) & (second ^ sum))) & flagMask) != 0ul) {
					flags |= 64;
				}
				result.SetIndex(flags);
				return result;
			}

			public override nint ToIntPtr() {
				// On 4-byte pointers, the low 32 bits are sign-extended, so 0xFFFFFFFF becomes -1.
				long value = System.IntPtr.Size != 4 ? int64Value : (int)int64Value;
				return new System.IntPtr(value);
			}

			public static ExecutionEngine.IValue Remainder(ExecutionEngine.IValue left, ExecutionEngine.IValue right) {
				if ((right.GetIndex() & 1) != 0) {
					ulong dividend = left.ToUInt64();
					ulong divisor = right.ToUInt64();
					return new ExecutionEngine.Int64Value((long)(dividend % divisor));
				}
				long signedDividend = left.ToInt64();
				long signedDivisor = right.ToInt64();
				return new ExecutionEngine.Int64Value(signedDividend % signedDivisor);
			}

			public override int ToInt32() {
				return (int)int64Value;
			}

			public override object GetValue() {
				return int64Value;
			}

			public static ExecutionEngine.IValue ShiftRight(ExecutionEngine.IValue value, ExecutionEngine.IValue count) {
				// For -8 shifted by 1, the unsigned path shifts in zeros and gives
				// 0x7FFFFFFFFFFFFFFC, while the signed path keeps the sign and gives -4.
				if ((count.GetIndex() & 1) != 0) {
					ulong unsignedValue = value.ToUInt64();
					int unsignedShift = count.ToInt32() & 63;
					return new ExecutionEngine.Int64Value((long)(unsignedValue >> unsignedShift));
				}
				long signedValue = value.ToInt64();
				int signedShift = count.ToInt32() & 63;
				return new ExecutionEngine.Int64Value(signedValue >> signedShift);
			}

			public static ExecutionEngine.IValue CompareTo(ExecutionEngine.IValue left, ExecutionEngine.IValue right) {
				int flags = 0;
				// The result holds 4 for equal operands, 32 when left is below right, and 0 when
				// left is greater. For -1 against 1, the signed path gives 32, but the unsigned
				// path treats -1 as all ones and gives 0.
				if ((right.GetIndex() & 1) != 0) {
					ulong first = left.ToUInt64();
					ulong second = right.ToUInt64();
					if (first == second) {
						flags |= 4;
					} else if (first < second) {
						flags |= 32;
					}
				} else {
					long first = left.ToInt64();
					long second = right.ToInt64();
					if (first == second) {
						flags |= 4;
					} else if (first < second) {
						flags |= 32;
					}
				}
				return new ExecutionEngine.Int32Value(flags);
			}

			public static ExecutionEngine.IValue Multiply(ExecutionEngine.IValue left, ExecutionEngine.IValue right) {
				ulong first = left.ToUInt64();
				ulong second = right.ToUInt64();
				ulong product = first * second;
				ExecutionEngine.Int64Value result = new ExecutionEngine.Int64Value((long)product);
				int flags = 0;
				// The signed check undoes the product by division, and -1 is tested separately
				// because long.MinValue / -1 throws OverflowException. For 2 × 0x4000000000000000,
				// the product is long.MinValue, and dividing it by 2 does not return the second
				// operand, so flag 2 is set.
				if ((long)first == -1L ? (long)second == long.MinValue : first != 0ul && (long)product / (long)first != (long)second) {
					flags |= 2;
				}
				// Computes the upper 64 bits of the 128-bit unsigned product from 32-bit halves,
				// and sets 0x840 when they are nonzero. For 2^32 × 2^32, the low product wraps to
				// 0 while the high word is 1.
				if ((right.GetIndex() & 1) != 0) {
					ulong firstLow = first & 0xFFFFFFFFul;
					ulong firstHigh = first >> 32;
					ulong secondLow = second & 0xFFFFFFFFul;
					ulong secondHigh = second >> 32;
					ulong partial = firstLow * secondLow;
					partial = firstHigh * secondLow + (partial >> 32);
					ulong middle = (partial & 0xFFFFFFFFul) + firstLow * secondHigh;
					ulong high = (partial >> 32) + firstHigh * secondHigh + (middle >> 32);
					if (high != 0ul) {
						flags |= 0x840;
					}
				}
				result.SetIndex(flags);
				return result;
			}

			public override ulong ToUInt64() {
				return (ulong)int64Value;
			}

			public static ExecutionEngine.IValue WrapUInt64(ExecutionEngine.IValue value) {
				// Keeps the same 64 bits, so ulong.MaxValue is stored as -1. No index is set here.
				return new ExecutionEngine.Int64Value((long)value.ToUInt64());
			}

			public override void SetValue(object value) {
				// Convert.ToInt64 rounds fractional input to the nearest even integer, so 2.5
				// becomes 2. It throws OverflowException when the input is out of range.
				int64Value = System.Convert.ToInt64(value);
			}

			public override double ToDouble() {
				return int64Value;
			}

			public override ushort ToUInt16() {
				return (ushort)int64Value;
			}

			public override ExecutionEngine.IValue Clone() {
				ExecutionEngine.Int64Value copy = new ExecutionEngine.Int64Value(int64Value);
				// The copy also carries the status bits of the index.
				copy.SetIndex(GetIndex());
				return copy;
			}

			public override sbyte ToSByte() {
				return (sbyte)int64Value;
			}

			public override short ToInt16() {
				return (short)int64Value;
			}

			public Int64Value(long value) {
				int64Value = value;
			}
		}

		private sealed partial class ObjectWrapper : ExecutionEngine.ValueBase {
			private object boxedValue;

			public override void SetValue(object value) {
				// Accepts null or a boxed value type and throws ArgumentException for any
				// reference-type object.
				if (value != null && !(value is System.ValueType)) {
					throw new System.ArgumentException();
				}
				boxedValue = value;
			}

			public override System.Type GetValueType() {
				return typeof(System.ValueType);
			}
		}
}
