/*
 * Wraps runtime values for an expression evaluator. Typed values (byte, uint, object, native
 * integer) expose conversions, cloning and widening, and accessors route reads and writes to an
 * array element or to another value. Static helpers return an Int32Value that carries flag bits:
 * bit 64 when the source exceeds the target range, bit 8 for identical references, and bit 16 when
 * the references differ and the left one is null. FrameContext keeps BlockScope items ordered and
 * holds a stack of indexes into that list; StoreValue fills the stack, and PeekItem and PopItem
 * read from it. MarkedValue adds a memory barrier to reads and writes of the value it wraps.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

public partial class ExpressionEmitter {
    /// <summary>
    /// Доступ к элементу массива
    /// </summary>
    private sealed partial class ArrayAccessor : AccessorBase {
        /// <summary>
        /// Array.SetValue rejects a boxed value that cannot be widened to the element type, so
        /// integer kinds are converted first. For example, storing a boxed Int32 300 into a byte
        /// array makes Convert.ToByte throw OverflowException. Other type codes, such as Boolean,
        /// Single or Object, pass through unchanged.
        /// </summary>
        public override void SetObject(object value) {
            switch (Type.GetTypeCode(GetValueType())) {
                case TypeCode.Char:
                    value = Convert.ToChar(value);
                    break;
                case TypeCode.SByte:
                    value = Convert.ToSByte(value);
                    break;
                case TypeCode.Byte:
                    value = Convert.ToByte(value);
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

        public override object GetObject() {
            return array.GetValue(index);
        }
    }

    /// <summary>
    /// Значение типа <see cref = "byte" />
    /// </summary>
    private sealed class ByteValue : IValue {
        /// <summary>
        /// The only state: the value is stored as a byte.
        /// </summary>
        private byte value;

        public ByteValue(byte value) {
            this.value = value;
        }

        public override Type GetValueType() {
            return typeof(byte);
        }

        /// <summary>
        /// The cast reinterprets the bits, so 200 becomes -56.
        /// </summary>
        public override sbyte ToSByte() {
            return (sbyte)value;
        }

        public override byte ToByte() {
            return value;
        }

        /// <summary>
        /// Promotes the byte to a 32-bit value with the same number, so later arithmetic runs on
        /// Int32Value.
        /// </summary>
        public override ValueBase Widen() {
            return new Int32Value(ToInt32());
        }

        public override IValue Clone() {
            return new ByteValue(value);
        }

        public override int ToInt32() {
            return value;
        }

        public override object GetObject() {
            return value;
        }

        /// <summary>
        /// Сужает значение до байта и отмечает переполнение
        /// </summary>
        public static IValue NarrowToByte(IValue source) {
            // Bit 2 of the source flags selects the bound: 255 when it is set, otherwise 127. For
            // example, raw 200 with bit 2 clear sets flag 64, and the result still holds
            // (byte)200, which is 200.
            ulong raw = source.ToUInt64();
            int flags = 0;
            if ((source.GetFlags() & 2) != 0) {
                if (raw > 255) {
                    flags |= 64;
                }
            } else {
                if (raw > 127) {
                    flags |= 64;
                }
            }
            // Only the low 8 bits are kept. The result is an Int32Value, not a ByteValue, and the
            // overflow flag goes in through SetOffset.
            IValue result = new Int32Value((byte)raw);
            result.SetOffset(flags);
            return result;
        }

        public override void SetObject(object value) {
            this.value = Convert.ToByte(value);
        }

        public override short ToInt16() {
            return value;
        }

        public override uint ToUInt32() {
            return value;
        }

        public override ushort ToUInt16() {
            return value;
        }
    }

    /// <summary>
    /// Значение типа <see cref = "uint" />
    /// </summary>
    private sealed partial class ReferenceValue : IValue {
        /// <summary>
        /// Despite the class name, the state is a plain 32-bit unsigned number.
        /// </summary>
        private uint value;

        public override uint ToUInt32() {
            return value;
        }

        public override void SetObject(object value) {
            this.value = Convert.ToUInt32(value);
        }

        public override short ToInt16() {
            // The narrowing casts below keep only the low bits. For example, 70000 becomes 4464 as
            // a short.
            return (short)value;
        }

        public override ValueBase Widen() {
            return new Int32Value(ToInt32());
        }

        /// <summary>
        /// Приводит значение к 32-разрядному и отмечает переполнение
        /// </summary>
        public static IValue NormalizeToInt32(IValue source) {
            ulong raw = source.ToUInt64();
            int flags = 0;
            // Same pattern as NarrowToByte, with 32-bit bounds. Raw 0x80000000 with bit 2 clear
            // exceeds int.MaxValue and sets flag 64, while the cast still yields int.MinValue.
            if ((source.GetFlags() & 2) != 0) {
                if (raw > uint.MaxValue) {
                    flags |= 64;
                }
            } else {
                if (raw > int.MaxValue) {
                    flags |= 64;
                }
            }
            IValue result = new Int32Value((int)raw);
            result.SetOffset(flags);
            return result;
        }

        public override object GetObject() {
            return value;
        }

        public override int ToInt32() {
            // 4294967295 becomes -1.
            return (int)value;
        }

        public override byte ToByte() {
            return (byte)value;
        }

        public override sbyte ToSByte() {
            return (sbyte)value;
        }

        public override ushort ToUInt16() {
            return (ushort)value;
        }

        public override IValue Clone() {
            return new ReferenceValue(value);
        }
    }

    /// <summary>
    /// Значение-объект
    /// </summary>
    private sealed partial class ArrayValue : ValueBase {
        /// <summary>
        /// Holds any reference, and GetValueType reports object whatever the runtime type is.
        /// </summary>
        private object value;

        public override IValue Clone() {
            return new ArrayValue(value);
        }

        public override object GetObject() {
            return value;
        }

        public override Type GetValueType() {
            return typeof(object);
        }

        public override void SetObject(object value) {
            this.value = value;
        }

        /// <summary>
        /// Сравнивает ссылки двух значений
        /// </summary>
        public static IValue CompareValues(IValue left, IValue right) {
            // Both operands are typed as object, so == compares references. Two separately boxed
            // equal numbers therefore count as unequal.
            object leftObject = left.GetObject();
            object rightObject = right.GetObject();
            int flags = 0;
            // Cases: both null gives 8, left null and right not null gives 16, and right null with
            // left not null gives 0.
            if (leftObject == rightObject) {
                flags |= 8;
            } else if (leftObject == null) {
                flags |= 16;
            }
            return new Int32Value(flags);
        }
    }

    /// <summary>
    /// Перенаправляет обращения вложенному значению
    /// </summary>
    private sealed partial class ForwardingAccessor : AccessorBase {
        /// <summary>
        /// Every member below delegates to this value, so writes through the accessor change it
        /// directly.
        /// </summary>
        private IValue inner;

        public override object GetObject() {
            return inner.GetObject();
        }

        public override IValue Clone() {
            // The clone wraps the same inner instance, so the original and the clone share state.
            return new ForwardingAccessor(inner);
        }

        public override void SetObject(object value) {
            inner.SetObject(value);
        }

        public override object GetFieldValue(FieldInfo field) {
            return inner.GetFieldValue(field);
        }

        public override void SetFieldValue(FieldInfo field, object value) {
            inner.SetFieldValue(field, value);
        }

        public override Type GetValueType() {
            return inner.GetValueType();
        }
    }

    /// <summary>
    /// Контекст кадра со списком блоков
    /// </summary>
    private sealed class FrameContext : ItemTrackerBase {
        /// <summary>
        /// Holds indexes into items, not the scopes themselves. PeekItem and PopItem resolve them
        /// against the current list.
        /// </summary>
        private Stack<int> stack;
        private List<BlockScope> items;

        /// <summary>
        /// Pushes the index of every item with a matching secondary key, in list order, so the last
        /// match is popped first. If nothing matches, nothing is pushed.
        /// </summary>
        public override void StoreValue(int key) {
            for (int i = 0; i < items.Count; i++) {
                if (items[i].GetSecondaryKey() == key) {
                    stack.Push(i);
                }
            }
        }

        /// <summary>
        /// Like PopItem, this throws InvalidOperationException when the stack is empty.
        /// </summary>
        public BlockScope PeekItem() {
            return items[stack.Peek()];
        }

        public override int GetAddress() {
            return 0;
        }

        public BlockScope PopItem() {
            return items[stack.Pop()];
        }

        public int GetStackCount() {
            return stack.Count;
        }

        public void RegisterItem(int secondaryKey, int primaryKey, byte kind, int firstArgument, int secondArgument) {
            BlockScope scope = null;
            // Looks for a scope with both keys equal, so each key pair maps to at most one scope.
            for (int i = 0; i < items.Count; i++) {
                BlockScope item = items[i];
                if (item.GetSecondaryKey() == secondaryKey && item.GetPrimaryKey() == primaryKey) {
                    scope = item;
                    break;
                }
            }
            if (scope == null) {
                bool inserted = false;
                scope = new BlockScope(secondaryKey, primaryKey);
                // Inserts the new scope before the first item it compares lower than, which keeps
                // items ordered by CompareTo. Equal items go after the existing ones.
                for (int i = 0; i < items.Count; i++) {
                    if (scope.CompareTo(items[i]) < 0) {
                        items.Insert(i, scope);
                        inserted = true;
                        break;
                    }
                }
                if (!inserted) {
                    items.Add(scope);
                }
            }
            // Runs for both new and existing scopes, so repeated calls with the same keys add
            // entries to one scope.
            scope.AddEntry(kind, firstArgument, secondArgument);
        }
    }

    /// <summary>
    /// Целое число платформенного размера
    /// </summary>
    private sealed partial class NativeIntValue : ValueBase {
        /// <summary>
        /// A 32- or 64-bit copy of address, chosen by pointer size. The numeric conversions read
        /// this copy, while ToNativeUInt, GetObject and ToBoolean read address.
        /// </summary>
        private IValue inner;
        private nuint address;

        public override void SetObject(object value) {
            // Unboxing needs a boxed UIntPtr; any other boxed type throws InvalidCastException.
            // Both fields are updated together so they stay in sync.
            address = (nuint)value;
            inner = BoxNativeValue(address);
        }

        private static IValue BoxNativeValue(UIntPtr value) {
            // In a 32-bit process, 0xFFFFFFFF becomes the Int32 -1. In a 64-bit process, the value
            // is reinterpreted as a signed long.
            if (IntPtr.Size == 4) {
                return new Int32Value((int)value.ToUInt32());
            }
            return new Int64Value((long)value.ToUInt64());
        }

        public override float ToSingle() {
            return inner.ToSingle();
        }

        public override int ToInt32() {
            return inner.ToInt32();
        }

        public override nint ToNativeInt() {
            return inner.ToIntPtr();
        }

        public override ushort ToUInt16() {
            return inner.ToUInt16();
        }

        public override nuint ToNativeUInt() {
            return address;
        }

        public override long ToInt64() {
            return inner.ToInt64();
        }

        public override object GetObject() {
            return address;
        }

        public override uint ToUInt32() {
            return inner.ToUInt32();
        }

        public override Type GetValueType() {
            return typeof(UIntPtr);
        }

        public override sbyte ToSByte() {
            return inner.ToSByte();
        }

        public override IValue Clone() {
            return new NativeIntValue(address);
        }

        public static IValue CreateForPlatform(IValue value) {
            // The pointer size picks the normalizer: 64-bit processes wrap the value as Int64, and
            // 32-bit processes go through NormalizeToInt32 with its overflow flag.
            if (IntPtr.Size != 4) {
                return ConversionOperations.WrapAsInt64(value);
            }
            return ReferenceValue.NormalizeToInt32(value);
        }

        public override byte ToByte() {
            return inner.ToByte();
        }

        public override ulong ToUInt64() {
            return inner.ToUInt64();
        }

        public override bool ToBoolean() {
            // Any nonzero address is true.
            return address != UIntPtr.Zero;
        }

        public override short ToInt16() {
            return inner.ToInt16();
        }

        public override double ToDouble() {
            return inner.ToDouble();
        }
    }

    /// <summary>
    /// Значение с барьером памяти при чтении
    /// </summary>
    private sealed partial class MarkedValue : ValueBase {
        private IValue inner;

        public override long ToInt64() {
            // Each read takes the inner value first and then calls MemoryBarrier, so later memory
            // accesses cannot move ahead of that read.
            long result = inner.ToInt64();
            Thread.MemoryBarrier();
            return result;
        }

        public override object GetObject() {
            object result = inner.GetObject();
            Thread.MemoryBarrier();
            return result;
        }

        public override uint ToUInt32() {
            uint result = inner.ToUInt32();
            Thread.MemoryBarrier();
            return result;
        }

        public override void SetFieldValue(FieldInfo field, object value) {
            // For writes, the barrier comes first, so earlier memory accesses complete before the
            // field is set.
            Thread.MemoryBarrier();
            inner.SetFieldValue(field, value);
        }

        public override byte ToByte() {
            byte result = inner.ToByte();
            Thread.MemoryBarrier();
            return result;
        }

        public override float ToSingle() {
            float result = inner.ToSingle();
            Thread.MemoryBarrier();
            return result;
        }

        public override ulong ToUInt64() {
            ulong result = inner.ToUInt64();
            Thread.MemoryBarrier();
            return result;
        }

        public override ushort ToUInt16() {
            ushort result = inner.ToUInt16();
            Thread.MemoryBarrier();
            return result;
        }

        public override IValue Clone() {
            // A MarkedValue cannot be cloned, so callers must not copy it.
            throw new InvalidOperationException();
        }

        public override object GetFieldValue(FieldInfo field) {
            object result = inner.GetFieldValue(field);
            Thread.MemoryBarrier();
            return result;
        }

        public override bool ToBoolean() {
            bool result = inner.ToBoolean();
            Thread.MemoryBarrier();
            return result;
        }

        public override int ToInt32() {
            int result = inner.ToInt32();
            Thread.MemoryBarrier();
            return result;
        }

        public override Type GetValueType() {
            // Reports the wrapped type with no barrier, since no memory read of the value takes
            // place.
            return inner.GetValueType();
        }

        public override double ToDouble() {
            double result = inner.ToDouble();
            Thread.MemoryBarrier();
            return result;
        }
    }
}
