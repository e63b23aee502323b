/*
 * Wrappers for interpreter stack values. The numeric wrappers (float, unsigned 64-bit, enum)
 * convert between primitive types using C# casts. The accessor wrappers send reads and writes
 * through to a reflected field or to an array element. Handler holds a rank, a key and a list of
 * decoded segments, and CallFrames pushes the indexes of handlers with a chosen rank so they can
 * be peeked or popped. ArgumentMarshaller pins objects for native use and releases every pin when
 * it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class BytecodeInterpreter
{
    private sealed partial class EnumValue : NumericBase
    {
        public override short ToInt16() => inner.ToInt16();

        public override object GetValue() => enumValue;

        public override ulong ToUInt64() => inner.ToUInt64();

        public override void SetValue(object newValue)
        {
            // A null value is rejected before the cast, so the current enum and its numeric form
            // stay as they were.
            if (newValue == null)
                throw new ArgumentException();

            enumValue = (Enum)newValue;
            // The numeric wrapper is rebuilt from the new enum, so every later ToXxx call reflects
            // the new value and not the old one.
            inner = FromEnum(enumValue);
        }

        public override float ToSingle() => inner.ToSingle();
    }

    private sealed class FloatValue : NumericBase
    {
        private float value;

        public FloatValue(float value)
        {
            this.value = value;
        }

        public override int ToInt32() => (int)value;

        public override StackValue Clone() => new FloatValue(value);

        public static StackValue Divide(StackValue left, StackValue right) =>
            new FloatValue(left.ToSingle() / right.ToSingle());

        public override ulong ToUInt64() => (ulong)value;

        /// <summary>
        /// Bit 8 of the source depth marks the raw bits as unsigned. For example, raw
        /// 0xFFFFFFFFFFFFFFFF gives about 1.8e19 when the bit is set, and -1 when it is clear,
        /// because the bits are then read back through long.
        /// </summary>
        public static StackValue FromUnsigned(StackValue source)
        {
            ulong raw = source.ToUInt64();
            float result;

            if ((source.GetDepth() & 8) != 0)
                result = raw;
            else
                result = (long)raw;

            return new FloatValue(result);
        }

        public override object GetValue() => value;

        public override ushort ToUInt16() => (ushort)value;

        /// <summary>
        /// The value goes through ushort first so that a char is built from its 16-bit code. For
        /// example, 65.7f truncates to 65.
        /// </summary>
        public override char ToChar() => (char)(ushort)value;

        public override short ToInt16() => (short)value;

        public override bool ToBoolean() => Convert.ToBoolean(value);

        public override void SetValue(object newValue)
        {
            value = Convert.ToSingle(newValue);
        }

        public static StackValue Add(StackValue left, StackValue right) =>
            new FloatValue(left.ToSingle() + right.ToSingle());

        public override uint ToUInt32() => (uint)value;

        public static StackValue Remainder(StackValue left, StackValue right) =>
            new FloatValue(left.ToSingle() % right.ToSingle());

        /// <summary>
        /// The pointer width follows the process: on 32-bit the float is truncated to int,
        /// otherwise to long.
        /// </summary>
        public override IntPtr ToIntPtr() =>
            IntPtr.Size == 4 ? new IntPtr((int)value) : new IntPtr((long)value);

        public override UIntPtr ToUIntPtr() =>
            IntPtr.Size == 4 ? new UIntPtr((uint)value) : new UIntPtr((ulong)value);

        public override sbyte ToSByte() => (sbyte)value;

        public override double ToDouble() => value;

        public static StackValue FromValue(StackValue source) =>
            new FloatValue(source.ToSingle());

        public override byte ToByte() => (byte)value;

        public override float ToSingle() => value;

        public override long ToInt64() => (long)value;

        /// <summary>
        /// The result packs the ordering into flags: 32 for equal and 16 for less. It is 0 for
        /// greater, and also when either side is NaN, since every comparison with NaN is false. For
        /// example, 1 against 2 gives 16.
        /// </summary>
        public static StackValue Compare(StackValue left, StackValue right)
        {
            float first = left.ToSingle();
            float second = right.ToSingle();
            int flags = 0;

            if (first == second)
                flags |= 32;
            else if (first < second)
                flags |= 16;

            return new Int32Value(flags);
        }

        public static StackValue Quotient(StackValue left, StackValue right) =>
            new FloatValue(left.ToSingle() / right.ToSingle());

        public static StackValue Negate(StackValue source) =>
            new FloatValue(-source.ToSingle());
    }

    private sealed partial class Boxer : StackValue
    {
        private ulong value;

        public override uint ToUInt32() => (uint)value;

        public override sbyte ToSByte() => (sbyte)value;

        public override StackValue Clone() => new Boxer(value);

        public override short ToInt16() => (short)value;

        public override ulong ToUInt64() => value;

        public override object GetValue() => value;

        /// <summary>
        /// The unsigned value is re-wrapped as a signed 64-bit value. Flag 1 is set when the source
        /// is not marked unsigned (bit 8 clear) and the raw bits exceed long.MaxValue. For example,
        /// raw 2^63 becomes long.MinValue with flag 1.
        /// </summary>
        public static StackValue Normalize(StackValue source)
        {
            ulong raw = source.ToUInt64();
            int flags = 0;

            if ((source.GetDepth() & 8) == 0 && raw > long.MaxValue)
                flags |= 1;

            StackValue result = new Int64Value((long)raw);
            result.SetDepth(flags);
            return result;
        }

        public override Type GetTargetType() => typeof(ulong);

        public override byte ToByte() => (byte)value;

        public override ushort ToUInt16() => (ushort)value;

        public override long ToInt64() => (long)value;

        /// <summary>
        /// The bits are reinterpreted as signed, so ulong.MaxValue boxes as -1.
        /// </summary>
        public override NumericBase ToBox() => new Int64Value(ToInt64());

        public override int ToInt32() => (int)value;

        public override void SetValue(object newValue)
        {
            value = Convert.ToUInt64(newValue);
        }
    }

    private sealed partial class FieldAccessor : FieldAccessorBase
    {
        private StackValue instance;
        private FieldInfo field;

        public override StackValue Clone() => new FieldAccessor(field, instance);

        /// <summary>
        /// Reads and writes go through the instance stack value, which performs the reflected
        /// access on whatever object it holds.
        /// </summary>
        public override object GetValue() => instance.GetField(field);

        public override void SetValue(object newValue)
        {
            instance.SetField(field, newValue);
        }

        public override Type GetTargetType() => field.FieldType;
    }

    private sealed class Handler
    {
        private int key;
        /// <summary>
        /// Each entry records a kind byte, a start and a length, added through AddSegment.
        /// </summary>
        private List<DecodeContext> segments;
        private int rank;

        public int GetRank() => rank;

        public List<DecodeContext> GetSegments() => segments;

        public int GetKey() => key;

        /// <summary>
        /// A null handler sorts first. Otherwise handlers order by ascending rank, and equal ranks
        /// order by descending key. For example, with equal ranks, key 3 against key 5 gives
        /// 5.CompareTo(3) = 1, so the handler with key 5 comes first.
        /// </summary>
        public int CompareTo(Handler other)
        {
            if (other == null)
                return 1;

            int result = rank.CompareTo(other.GetRank());
            if (result == 0)
                result = other.GetKey().CompareTo(key);

            return result;
        }

        public void AddSegment(byte kind, int start, int length)
        {
            segments.Add(new DecodeContext(kind, start, length));
        }
    }

    private sealed partial class ArrayElementAccessor : FieldAccessorBase
    {
        private int index;
        private Array array;

        public override StackValue Clone() => new ArrayElementAccessor(array, index);

        public override void SetValue(object value)
        {
            // The value is converted to the element's integral type first, because Array.SetValue
            // only applies widening conversions. A boxed int stored into a byte[] would otherwise
            // fail. Convert throws OverflowException when the value does not fit, for example 300
            // into a byte. Non-integral element types get the value unchanged.
            switch (Type.GetTypeCode(GetTargetType()))
            {
                case TypeCode.SByte:
                    value = Convert.ToSByte(value);
                    break;
                case TypeCode.Byte:
                    value = Convert.ToByte(value);
                    break;
                case TypeCode.Char:
                    value = Convert.ToChar(value);
                    break;
                case TypeCode.Int16:
                    value = Convert.ToInt16(value);
                    break;
                case TypeCode.UInt16:
                    value = Convert.ToUInt16(value);
                    break;
                case TypeCode.Int32:
                    value = Convert.ToInt32(value);
                    break;
                case TypeCode.UInt32:
                    value = Convert.ToUInt32(value);
                    break;
                case TypeCode.Int64:
                    value = Convert.ToInt64(value);
                    break;
                case TypeCode.UInt64:
                    value = Convert.ToUInt64(value);
                    break;
            }

            array.SetValue(value, index);
        }

        public override object GetValue() =>
            array.GetValue(index);

        public override Type GetTargetType() => array.GetType().GetElementType();
    }

    private sealed class ArgumentMarshaller : IDisposable
    {
        private List<GCHandle> handles;

        /// <summary>
        /// Every pinned handle is freed and the list is cleared, so a second Dispose frees nothing
        /// twice.
        /// </summary>
        public void Dispose()
        {
            foreach (var item in handles)
            {
                item.Free();
            }
            handles.Clear();
        }

        public IntPtr Pin(object target)
        {
            // A pinned handle keeps the object from moving, so the returned address stays valid
            // until Dispose. GCHandle.Alloc throws for objects that cannot be pinned, such as
            // non-blittable ones.
            GCHandle handle = GCHandle.Alloc(target, GCHandleType.Pinned);
            handles.Add(handle);

            return handle.AddrOfPinnedObject();
        }
    }

    private sealed partial class CallFrames : Container
    {
        private Stack<int> indexStack;
        private List<Handler> items;

        public CallFrames()
        {
            items = new List<Handler>();
            indexStack = new Stack<int>();
        }

        /// <summary>
        /// This throws InvalidOperationException when no index has been pushed. PopItem also
        /// removes the index.
        /// </summary>
        public Handler PeekItem()
        {
            return items[indexStack.Peek()];
        }

        public Handler PopItem()
        {
            return items[indexStack.Pop()];
        }

        /// <summary>
        /// The index of every handler whose rank equals the value is pushed in list order, so the
        /// last match ends up on top. For example, with ranks [2,5,2], SetInt(2) pushes 0 and then
        /// 2, and popping returns items[2] and then items[0].
        /// </summary>
        public override void SetInt(int value)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].GetRank() == value)
                    indexStack.Push(i);
            }
        }

        /// <summary>
        /// This is the number of matched handler indexes not yet popped.
        /// </summary>
        public int GetDepth()
        {
            return indexStack.Count;
        }

        /// <summary>
        /// This always returns 0, whatever SetInt received.
        /// </summary>
        public override int GetInt()
        {
            return 0;
        }
    }
}
