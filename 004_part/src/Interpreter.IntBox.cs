/*
 * Implements the interpreter's 32-bit integer stack value and several smaller stack value types it
 * works with. The static IntBox operators read both operands through StackValue conversions and
 * return a new IntBox. Some of them also compute a set of condition bits and attach it to the
 * result with SetIntValue, and bit 8 of the right operand's int value switches certain operators
 * to unsigned arithmetic. The remaining types are a list-backed stack with a movable cursor, thin
 * wrappers around a method, an object or another stack value, and a scope that keeps objects
 * pinned until it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class Interpreter
{
    private sealed partial class IntBox : NumericValue
    {
        public IntBox(int value)
        {
            bnu = value;
        }

        /// <summary>
        /// Both operands are read as uint and multiplied in 64 bits, and the low 32 bits become the
        /// value. In unsigned mode bit 4 is set when any high bit survives. Otherwise the signed
        /// 64-bit product is compared with the sign-extended result, and bit 1 is set when they
        /// differ. For example, 0x10000 * 0x10000 gives 2^32 with a value of 0, so this sets bit 4
        /// in unsigned mode and bit 1 in signed mode.
        /// </summary>
        public static StackValue Multiply(StackValue left, StackValue right)
        {
            var leftValue = left.ToUInt32();
            var rightValue = right.ToUInt32();
            ulong product = (ulong)leftValue * rightValue;
            var result = (uint)product;
            var box = new IntBox((int)result);
            var flags = 0;

            if ((right.GetIntValue() & 8) != 0)
            {
                if ((product >> 32) != 0ul)
                {
                    flags |= 4;
                }
            }
            else
            {
                product = (ulong)((long)(int)leftValue * (int)rightValue);
                if ((long)product != (int)result)
                {
                    flags |= 1;
                }
            }

            box.SetIntValue(flags);
            return box;
        }

        /// <summary>
        /// Bit 8 of the right operand selects unsigned remainder. Integer remainder by zero throws
        /// DivideByZeroException in either mode.
        /// </summary>
        public static StackValue Modulo(StackValue left, StackValue right)
        {
            if ((right.GetIntValue() & 8) != 0)
            {
                return new IntBox((int)(left.ToUInt32() % right.ToUInt32()));
            }

            return new IntBox(left.ToInt32() % right.ToInt32());
        }

        public static StackValue ShiftLeft(StackValue left, StackValue right)
        {
            // The count is masked to 0..31, so a count of 33 shifts by 1.
            return new IntBox(left.ToInt32() << (right.ToInt32() & 31));
        }

        /// <summary>
        /// The operand is narrowed from 64 to 32 bits. Bit 1 is set when the unsigned source
        /// exceeds int.MaxValue; 0x80000000, for example, sets it and becomes int.MinValue.
        /// </summary>
        public static StackValue Promote(StackValue operand)
        {
            var value = operand.ToUInt64();
            var flags = 0;
            if (value > int.MaxValue)
            {
                flags |= 1;
            }

            var box = new IntBox((int)value);
            box.SetIntValue(flags);
            return box;
        }

        public static StackValue BitwiseNor(StackValue left, StackValue right)
        {
            // By De Morgan this equals ~(left & right). The result is zero only when both operands
            // are all ones, which sets bit 16. Otherwise bit 2 is set when the top bit of the
            // result is set.
            var result = ~left.ToUInt32() | ~right.ToUInt32();
            var box = new IntBox((int)result);
            var flags = 0;
            if (result == 0u)
            {
                flags |= 16;
            }
            else if ((result >> 31) != 0u)
            {
                flags |= 2;
            }

            box.SetIntValue(flags);
            return box;
        }

        /// <summary>
        /// No operand value is returned. The new IntBox holds only bits: 16 when the operands are
        /// equal, 2 when left is below right, and 0 otherwise. Bit 8 of the right operand chooses
        /// an unsigned or a signed comparison.
        /// </summary>
        public static StackValue Maximum(StackValue left, StackValue right)
        {
            var flags = 0;
            if ((right.GetIntValue() & 8) != 0)
            {
                var leftValue = left.ToUInt32();
                var rightValue = right.ToUInt32();
                if (leftValue == rightValue)
                {
                    flags |= 16;
                }
                else if (leftValue < rightValue)
                {
                    flags |= 2;
                }
            }
            else
            {
                var leftValue = left.ToInt32();
                var rightValue = right.ToInt32();
                if (leftValue == rightValue)
                {
                    flags |= 16;
                }
                else if (leftValue < rightValue)
                {
                    flags |= 2;
                }
            }

            return new IntBox(flags);
        }

        public static StackValue Divide(StackValue left, StackValue right)
        {
            // Unsigned mode is chosen exactly as in Modulo. A zero divisor throws
            // DivideByZeroException.
            if ((right.GetIntValue() & 8) != 0)
            {
                return new IntBox((int)(left.ToUInt32() / right.ToUInt32()));
            }

            return new IntBox(left.ToInt32() / right.ToInt32());
        }

        public static StackValue Add(StackValue left, StackValue right)
        {
            var leftValue = left.ToUInt32();
            var rightValue = right.ToUInt32();
            var result = leftValue + rightValue;
            var box = new IntBox((int)result);
            var flags = 0;

            // Bit 1 is set when both operands' sign bits differ from the result's, as in
            // 0x7FFFFFFF + 1 = 0x80000000.
            if (((leftValue ^ result) & (rightValue ^ result) & 0x80000000u) != 0u)
            {
                flags |= 1;
            }

            // This expression yields the carry out of bit 31, which is the unsigned wrap.
            // 0xFFFFFFFF + 1 = 0 sets bit 4 and not bit 1.
            if (((leftValue ^ ((leftValue ^ rightValue) & (rightValue ^ result))) & 0x80000000u) != 0u)
            {
                flags |= 4;
            }

            box.SetIntValue(flags);
            return box;
        }

        public override long ToInt64()
        {
            // Sign-extends, so -1 stays -1.
            return bnu;
        }

        public override ushort ToUInt16()
        {
            return (ushort)bnu;
        }

        public override uint ToUInt32()
        {
            return (uint)bnu;
        }

        public override void SetObject(object obj)
        {
            // Convert.ToInt32 rounds fractional numbers and throws OverflowException for values
            // outside the int range.
            bnu = System.Convert.ToInt32(obj);
        }

        public override ulong ToUInt64()
        {
            // Goes through uint, so the value is zero-extended: -1 becomes 4294967295, unlike
            // ToInt64.
            return (uint)bnu;
        }

        public override object GetObject()
        {
            return bnu;
        }

        public override UIntPtr ToUIntPtr()
        {
            return new UIntPtr((uint)bnu);
        }

        /// <summary>
        /// The value and the attached bits are both carried into the copy.
        /// </summary>
        public override StackValue Clone()
        {
            var copy = new IntBox(bnu);
            copy.SetIntValue(GetIntValue());
            return copy;
        }

        public override sbyte ToSByte()
        {
            return (sbyte)bnu;
        }

        public override short ToInt16()
        {
            return (short)bnu;
        }

        public override int ToInt32()
        {
            return bnu;
        }

        public override byte ToByte()
        {
            return (byte)bnu;
        }

        public override float ToSingle()
        {
            // float holds integers exactly only up to 2^24, so larger magnitudes may be rounded.
            return bnu;
        }

        public override IntPtr ToIntPtr()
        {
            return new IntPtr(bnu);
        }

        public override char ToChar()
        {
            return (char)bnu;
        }

        public override double ToDouble()
        {
            return bnu;
        }
    }

    private sealed partial class FieldWrapper : ElementBase
    {
        private StackValue target;

        /// <summary>
        /// Every member forwards to target. Reads and writes act on the wrapped value rather than
        /// on this wrapper.
        /// </summary>
        public override void SetObject(object obj)
        {
            target.SetObject(obj);
        }

        public override object GetObject()
        {
            return target.GetObject();
        }

        public override StackValue Clone()
        {
            // The new wrapper refers to the same target object, so writes through either wrapper
            // reach the same value.
            return new FieldWrapper(target);
        }

        public override Type ToType()
        {
            return target.ToType();
        }

        public override object GetField(FieldInfo field)
        {
            return target.GetField(field);
        }

        public override void SetField(FieldInfo field, object value)
        {
            target.SetField(field, value);
        }
    }

    private sealed class ValueStack : CursorBase
    {
        private int index;
        private List<StackValue> items;

        /// <summary>
        /// Drops every item at or beyond the cursor, leaving exactly index items when the list was
        /// longer.
        /// </summary>
        public void TruncateToIndex()
        {
            while (items.Count > index)
            {
                items.RemoveAt(index);
            }
        }

        public override void SetCursor(int value)
        {
            index = value;
            // Pads with nulls up to index; existing items keep their positions.
            for (var i = items.Count; i < index; i++)
            {
                items.Add(null);
            }
        }

        /// <summary>
        /// A negative position is offset by Count - 1; with five items, -1 resolves to index 3.
        /// </summary>
        public StackValue SetItem(int position, StackValue value)
        {
            if (position < 0)
            {
                position += items.Count - 1;
            }

            items[position] = value;
            return value;
        }

        public void Add(StackValue value)
        {
            // The stored item is the result of ToDecimal, not the argument itself.
            items.Add(value.ToDecimal());
        }

        /// <summary>
        /// Pops from the end. On an empty list the -1 index makes the List indexer throw
        /// ArgumentOutOfRangeException, and Peek behaves the same way.
        /// </summary>
        public StackValue Take()
        {
            var last = items.Count - 1;
            var value = items[last];
            items.RemoveAt(last);
            return value;
        }

        public StackValue GetAt(int position)
        {
            if (position < 0)
            {
                position += items.Count - 1;
            }

            return items[position];
        }

        public StackValue Peek()
        {
            return items[items.Count - 1];
        }

        public override int GetCount()
        {
            return items.Count;
        }
    }

    private sealed partial class MethodOperand : NumericValue
    {
        private MethodBase method;

        public override void SetObject(object obj)
        {
            method = (MethodBase)obj;
        }

        public override Type ToType()
        {
            return typeof(MethodBase);
        }

        public override IntPtr ToIntPtr()
        {
            // Returns the native entry address of the method held in method, through its runtime
            // method handle.
            return method.MethodHandle.GetFunctionPointer();
        }

        public override StackValue Clone()
        {
            return new MethodOperand(method);
        }

        public override object GetObject()
        {
            return method;
        }
    }

    private sealed class ArgumentPack : NumericValue
    {
        private object value;

        public ArgumentPack(object value)
        {
            this.value = value;
        }

        public override void SetObject(object obj)
        {
            value = obj;
        }

        public static StackValue Equal(StackValue left, StackValue right)
        {
            var leftObject = left.GetObject();
            var rightObject = right.GetObject();
            var flags = 0;
            // For object operands == is reference equality: bit 16 means the same reference or
            // both null, so two separately boxed equal numbers do not match. Bit 2 marks a null
            // left side against a non-null right side.
            if (leftObject == rightObject)
            {
                flags |= 16;
            }
            else if (leftObject == null)
            {
                flags |= 2;
            }

            return new IntBox(flags);
        }

        public override StackValue Clone()
        {
            return new ArgumentPack(value);
        }

        public override Type ToType()
        {
            return typeof(object);
        }

        public override object GetObject()
        {
            return value;
        }
    }

    private sealed class PinnedHandles : IDisposable
    {
        private List<GCHandle> handles;

        public void Dispose()
        {
            foreach (var handle in handles)
            {
                handle.Free();
            }

            // Clearing the list after freeing makes a second Dispose do nothing.
            handles.Clear();
        }

        /// <summary>
        /// The object stays pinned, and its returned address stays usable, until Dispose frees
        /// every handle. GCHandle.Alloc throws ArgumentException for objects that cannot be pinned.
        /// </summary>
        public IntPtr Pin(object value)
        {
            var handle = GCHandle.Alloc(value, GCHandleType.Pinned);
            handles.Add(handle);
            return handle.AddrOfPinnedObject();
        }
    }

    private sealed partial class ObjectOperand : NumericValue
    {
        private StackValue target;
    }
}
