/*
 * Models values on an evaluation stack: 32- and 64-bit integer cells, cells that read and write
 * through another StackValue or a reflected field, and a sorted table of keyed entries. The
 * integer cells carry a second int word, reached by GetInt32 and SetInt32, which Copy keeps. The
 * static arithmetic helpers read the low bit of that word on the right operand to choose unsigned
 * over signed math, and the bitwise helpers store a flags word in it. HandlerTable keeps
 * KeyedEntry nodes in KeyedEntry.CompareTo order through Record, while SetIndex, PeekNode and
 * PopNode use a stack of positions into that list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

public partial class ILRewriter
{
    private sealed partial class IntValue : CellBase
    {
        // Methods
        public override StackValue Copy()
        {
            // The constructor takes only the value, so the word returned by GetInt32 is set
            // separately; without it the copy would lose its flags.
            IntValue copy = new IntValue(intValue);
            copy.SetInt32(GetInt32());
            return copy;
        }

        public override long ToInt64()
        {
            return intValue;
        }

        public override object GetValue()
        {
            return intValue;
        }

        public override ulong ToUInt64()
        {
            // Zero-extends: -1 gives 4294967295 here, while ToInt64 sign-extends it to -1.
            return (uint)intValue;
        }

        public static StackValue Modulo(StackValue left, StackValue right)
        {
            // Bit 0 of the right operand's word picks unsigned math; for left -7 and right 2 the
            // unsigned path gives 4294967289 % 2 = 1 and the signed path gives -1. A zero divisor
            // throws DivideByZeroException on either path.
            if ((right.GetInt32() & 1) != 0)
            {
                return new IntValue((int)(left.ToUInt32() % right.ToUInt32()));
            }
            return new IntValue(left.ToInt32() % right.ToInt32());
        }

        public static StackValue BitwiseAnd(StackValue left, StackValue right)
        {
            // Computes the AND of both complements, so a result bit is set only where both inputs
            // have that bit clear; for 0xFFFF0000 and 0x0000FFFF the result is 0.
            uint result = ~left.ToUInt32() & ~right.ToUInt32();
            IntValue value = new IntValue((int)result);
            int flags = 0;
            // Only one flag is set: 0x40 for a zero result, otherwise 0x08 when bit 31 is set; the
            // word replaces the one from the constructor.
            if (result == 0u)
            {
                flags |= 0x40;
            }
            else if ((result >> 31) != 0u)
            {
                flags |= 0x08;
            }
            value.SetInt32(flags);
            return value;
        }

        public static StackValue BitwiseOr(StackValue left, StackValue right)
        {
            // Computes the OR of both complements, so a result bit is clear only where both inputs
            // have that bit set; the flags follow the same rules as BitwiseAnd.
            uint result = ~left.ToUInt32() | ~right.ToUInt32();
            IntValue value = new IntValue((int)result);
            int flags = 0;
            if (result == 0u)
            {
                flags |= 0x40;
            }
            else if ((result >> 31) != 0u)
            {
                flags |= 0x08;
            }
            value.SetInt32(flags);
            return value;
        }

        public override byte ToByte()
        {
            return (byte)intValue;
        }

        public override short ToInt16()
        {
            return (short)intValue;
        }

        public override UIntPtr ToNativeUInt()
        {
            return new UIntPtr((uint)intValue);
        }
    }

    private sealed partial class FieldCell : ArrayElementBase
    {
        // Fields
        private StackValue cell;
        /// <summary>
        /// Reads and writes go through cell's GetFieldValue and SetFieldValue with this field, so
        /// the value lives in cell and not here.
        /// </summary>
        private FieldInfo field;

        public override void SetRawValue(object value)
        {
            cell.SetFieldValue(field, value);
        }

        public override object GetValue()
        {
            return cell.GetFieldValue(field);
        }

        public override Type GetValueType()
        {
            // Reports the field's declared type, which can differ from the runtime type of the
            // value GetValue returns.
            return field.FieldType;
        }

        public override StackValue Copy()
        {
            // The copy refers to the same cell and field, so a write through either one is seen by
            // both.
            return new FieldCell(field, cell);
        }
    }

    /// <summary>
    /// Base for cells that forward to storage elsewhere; HasValue is true whatever that storage
    /// holds.
    /// </summary>
    private abstract class ArrayElementBase : CellBase
    {
        // Methods
        public override bool HasValue()
        {
            return true;
        }
    }

    private sealed partial class ValueHolder : ArrayElementBase
    {
        // Fields
        private StackValue inner;

        public override void SetRawValue(object value)
        {
            inner.SetRawValue(value);
        }

        public override StackValue Copy()
        {
            // The copy wraps the same inner value, so writes through the copy reach the original.
            return new ValueHolder(inner);
        }

        public override void SetFieldValue(FieldInfo field, object value)
        {
            inner.SetFieldValue(field, value);
        }

        public override object GetValue()
        {
            return inner.GetValue();
        }

        public override object GetFieldValue(FieldInfo field)
        {
            return inner.GetFieldValue(field);
        }

        public override Type GetValueType()
        {
            return inner.GetValueType();
        }
    }

    private sealed class HandlerTable : IndexedSlot
    {
        // Fields
        private Stack<int> indexStack;
        /// <summary>
        /// nodes stays sorted by KeyedEntry.CompareTo; indexStack holds positions in nodes, which
        /// stay valid only while Record inserts nothing before them.
        /// </summary>
        private List<KeyedEntry> nodes;

        // Methods
        public KeyedEntry PeekNode()
        {
            return nodes[indexStack.Peek()];
        }

        public override int GetIndex()
        {
            // Always 0, whatever SetIndex last received.
            return 0;
        }

        public override void SetIndex(int key)
        {
            // Pushes every node with a matching key in list order. With key 5 at ranks 2 and 1
            // stored at positions 3 and 4, it pushes 3 then 4, so PeekNode returns the rank 1 node
            // first. An unknown key pushes nothing.
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].GetKey() == key)
                {
                    indexStack.Push(i);
                }
            }
        }

        public KeyedEntry PopNode()
        {
            // Stack.Pop throws InvalidOperationException when empty, so callers check Depth first.
            return nodes[indexStack.Pop()];
        }

        public int Depth()
        {
            return indexStack.Count;
        }

        /// <summary>
        /// Merges by the (key, rank) pair: a repeated pair reuses its node and only appends another
        /// fragment.
        /// </summary>
        public void Record(int key, int rank, byte kind, int start, int end)
        {
            KeyedEntry entry = null;
            for (int i = 0; i < nodes.Count; i++)
            {
                KeyedEntry node = nodes[i];
                if (node.GetKey() == key && node.GetRank() == rank)
                {
                    entry = node;
                    break;
                }
            }
            if (entry == null)
            {
                entry = new KeyedEntry(key, rank);
                bool inserted = false;
                // Inserts before the first node that sorts after the new one, which keeps the list
                // sorted without a full re-sort; when none does, the entry goes at the end.
                for (int i = 0; i < nodes.Count; i++)
                {
                    if (entry.CompareTo(nodes[i]) < 0)
                    {
                        nodes.Insert(i, entry);
                        inserted = true;
                        break;
                    }
                }
                if (!inserted)
                {
                    nodes.Add(entry);
                }
            }
            entry.AddFragment(kind, start, end);
        }
    }

    private abstract class CellBase : StackValue
    {
        // Methods
        protected CellBase()
        {
        }

        public override CellBase ToNumeric()
        {
            return this;
        }
    }

    private sealed class KeyedEntry
    {
        // Fields
        private List<Descriptor> fragments;
        private int rank;
        private int key;

        public int GetKey()
        {
            return key;
        }

        public List<Descriptor> GetFragments()
        {
            return fragments;
        }

        /// <summary>
        /// A null argument sorts first, since any entry compares greater.
        /// </summary>
        public int CompareTo(KeyedEntry other)
        {
            if (other == null)
            {
                return 1;
            }
            int result = key.CompareTo(other.GetKey());
            if (result == 0)
            {
                // Operands are swapped, so ranks sort in descending order within one key: (5, 2)
                // sorts before (5, 1).
                result = other.GetRank().CompareTo(rank);
            }
            return result;
        }

        public void AddFragment(byte kind, int start, int end)
        {
            fragments.Add(new Descriptor(kind, start, end));
        }

        public int GetRank()
        {
            return rank;
        }

        public KeyedEntry(int key, int rank)
        {
            fragments = new List<Descriptor>();
            this.key = key;
            this.rank = rank;
        }
    }

    private sealed partial class LongValue : CellBase
    {
        // Fields
        private long longValue;

        // Methods
        public override byte ToByte()
        {
            return (byte)longValue;
        }

        public override float ToSingle()
        {
            // The implicit conversion rounds values above 2^24 in magnitude to the nearest float.
            return longValue;
        }

        public static StackValue BitwiseAnd(StackValue left, StackValue right)
        {
            // Same complement-AND and flag rules as the 32-bit version, but the sign test uses bit
            // 63.
            ulong result = ~left.ToUInt64() & ~right.ToUInt64();
            LongValue value = new LongValue((long)result);
            int flags = 0;
            if (result == 0ul)
            {
                flags |= 0x40;
            }
            else if ((result >> 63) != 0ul)
            {
                flags |= 0x08;
            }
            value.SetInt32(flags);
            return value;
        }

        public static StackValue ShiftLeft(StackValue left, StackValue right)
        {
            // The count is masked to 0–63, so a count of 65 shifts by 1.
            return new LongValue(left.ToInt64() << (right.ToInt32() & 63));
        }

        public override object GetValue()
        {
            return longValue;
        }

        public override IntPtr ToNativeInt()
        {
            long value;
            // On 32-bit processes the value is cut to its low 32 bits and sign-extended, so
            // 0x1_00000005 becomes 5; this avoids the OverflowException that IntPtr(long) throws
            // there for values out of int range.
            if (IntPtr.Size == 4)
            {
                value = (int)longValue;
            }
            else
            {
                value = longValue;
            }
            return new IntPtr(value);
        }

        public override StackValue Copy()
        {
            LongValue copy = new LongValue(longValue);
            copy.SetInt32(GetInt32());
            return copy;
        }

        public override ulong ToUInt64()
        {
            return (ulong)longValue;
        }

        public override sbyte ToSByte()
        {
            return (sbyte)longValue;
        }

        public static StackValue Divide(StackValue left, StackValue right)
        {
            long result;
            // For -8 / 2 the unsigned path gives 9223372036854775804 and the signed path gives -4.
            if ((right.GetInt32() & 1) != 0)
            {
                result = (long)(left.ToUInt64() / right.ToUInt64());
            }
            else
            {
                result = left.ToInt64() / right.ToInt64();
            }
            return new LongValue(result);
        }

        public static StackValue ShiftRight(StackValue left, StackValue right)
        {
            if ((right.GetInt32() & 1) != 0)
            {
                // The unsigned path fills with zeros and the signed path copies the sign: -8
                // shifted by 1 gives 0x7FFFFFFFFFFFFFFC or -4.
                return new LongValue((long)(left.ToUInt64() >> (right.ToInt32() & 63)));
            }
            return new LongValue(left.ToInt64() >> (right.ToInt32() & 63));
        }

        public override char ToChar()
        {
            return (char)longValue;
        }

        public override UIntPtr ToNativeUInt()
        {
            long value;
            // On 32-bit processes the value is cut to its low 32 bits and zero-extended, which
            // keeps it within range for UIntPtr(ulong).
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
    }
}
