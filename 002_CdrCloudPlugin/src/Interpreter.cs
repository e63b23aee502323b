using System;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class Interpreter {
    private sealed partial class MemoryValue : Interpreter.ValueAccessor {
        public override ulong ToUInt64() {
            return (ulong)Marshal.ReadInt64(address);
        }

        public override char ToChar() {
            // The two bytes are taken as one UTF-16 code unit.
            return (char)Marshal.ReadInt16(address);
        }

        public override short ToInt16() {
            return Marshal.ReadInt16(address);
        }

        public override byte ToByte() {
            return Marshal.ReadByte(address);
        }

        public override nuint ReadNativeUInt() {
            // On 32-bit the read is cast to uint before widening, so 0xFFFFFFFF stays 4294967295
            // and is not sign-extended.
            var num = IntPtr.Size != 4
                ? Marshal.ReadInt64(address)
                : (long)(uint)Marshal.ReadInt32(address);
            return new UIntPtr((ulong)num);
        }

        public override double ToDouble() {
            // The 8 bytes are reinterpreted bit for bit as a double, not converted numerically.
            // Both BitConverter calls use the machine byte order, so the bits survive unchanged.
            var array = BitConverter.GetBytes(Marshal.ReadInt64(address));
            var num = 0;
            return BitConverter.ToDouble(array, num);
        }

        public override sbyte ToSByte() {
            return (sbyte)Marshal.ReadByte(address);
        }

        public override IntPtr ToIntPtr() {
            var value = IntPtr.Size == 4
                ? Marshal.ReadInt32(address)
                : Marshal.ReadInt64(address);
            return new IntPtr(value);
        }

        public override long ToInt64() {
            return Marshal.ReadInt64(address);
        }

        public override uint ToUInt32() {
            return (uint)Marshal.ReadInt32(address);
        }

        public override int ToInt32() {
            return Marshal.ReadInt32(address);
        }

        /// <summary>
        /// This always reports Pointer, whatever targetType was given.
        /// </summary>
        public override Type GetValueType() {
            return typeof(Pointer);
        }

        /// <summary>
        /// Every read dereferences this address, so it must stay valid for the size being read.
        /// </summary>
        public MemoryValue(IntPtr pointer, Type type) {
            address = pointer;
            targetType = type;
        }
    }

    private sealed partial class Dereferencer : Interpreter.StackValue {
        private ushort ushortValue;

        public override byte ToByte() {
            return (byte)ushortValue;
        }

        public override void SetValue(object value) {
            // Convert.ToUInt16 throws OverflowException for values outside 0..65535.
            ushortValue = Convert.ToUInt16(value);
        }

        public override Type GetValueType() {
            return typeof(ushort);
        }

        /// <summary>
        /// Bit 16 of the source index selects the unsigned range check (up to 65535); otherwise the
        /// signed limit 32767 applies. Bit 64 in the result marks an overflow.
        /// </summary>
        public static StackValue Promote(StackValue source) {
            var num = 0;
            var num2 = source.ToUInt64();
            var num3 = source.GetIndex();
            if ((num3 & 16) != 0) {
                if (num2 > 65535UL) {
                    num |= 64;
                }
            }
            else if (num2 > 32767UL) {
                num |= 64;
            }

            // Only the low 16 bits are kept and zero-extended, so 70000 becomes 4464 with bit 64
            // set. The result's index is replaced, so the source's bit 16 is not carried over.
            var cc = new Int32Value((ushort)num2);
            source = cc;
            source.SetIndex(num);
            return source;
        }

        public override sbyte ToSByte() {
            return (sbyte)ushortValue;
        }

        /// <summary>
        /// The bits are reinterpreted, so 65535 reads as -1.
        /// </summary>
        public override short ToInt16() {
            return (short)ushortValue;
        }

        public override object GetValue() {
            return ushortValue;
        }

        public override NumericValue ToValueHolder() {
            return new Int32Value(ToInt32());
        }

        public override ushort ToUInt16() {
            return ushortValue;
        }

        public override StackValue Clone() {
            return new Dereferencer(ushortValue);
        }

        public override int ToInt32() {
            return ushortValue;
        }

        public override uint ToUInt32() {
            return ushortValue;
        }
    }

    private sealed class ObjectFactory : Interpreter.StackValue {
        private uint uintValue;

        public override uint ToUInt32() {
            return uintValue;
        }

        public override short ToInt16() {
            return (short)uintValue;
        }

        public override NumericValue ToValueHolder() {
            return new Int32Value(ToInt32());
        }

        public override Type GetValueType() {
            return typeof(uint);
        }

        public override object GetValue() {
            return uintValue;
        }

        public override ushort ToUInt16() {
            return (ushort)uintValue;
        }

        public override void SetValue(object value) {
            // Convert.ToUInt32 throws OverflowException for negative values and for values above
            // uint.MaxValue.
            uintValue = Convert.ToUInt32(value);
        }

        /// <summary>
        /// This is the 32-bit form of Promote. An unsigned source may go up to 4294967295, and a
        /// signed one only up to 2147483647.
        /// </summary>
        public static StackValue Widen(StackValue source) {
            var num = 0;
            var num3 = source.ToUInt64();
            var num4 = source.GetIndex();
            if ((num4 & 16) != 0) {
                if (num3 > 4294967295UL) {
                    num |= 64;
                }
            }
            else if (num3 > 2147483647UL) {
                num |= 64;
            }

            // The low 32 bits are reinterpreted as signed. 0x1_0000_0005 becomes 5 with bit 64
            // set, and 0x80000000 becomes -2147483648.
            var array = new Int32Value((int)num3);
            array.SetIndex(num);
            return array;
        }

        public override sbyte ToSByte() {
            return (sbyte)uintValue;
        }

        public override StackValue Clone() {
            return new ObjectFactory(uintValue);
        }

        public ObjectFactory(uint value) {
            uintValue = value;
        }

        public override byte ToByte() {
            return (byte)uintValue;
        }

        /// <summary>
        /// The bits are reinterpreted, so 4294967295 reads as -1.
        /// </summary>
        public override int ToInt32() {
            return (int)uintValue;
        }
    }

    private sealed partial class UIntPtrNode : NumericValue {
        private StackValue inner;

        private nuint nativeValue;

        public override ulong ToUInt64() {
            return inner.ToUInt64();
        }

        public override long ToInt64() {
            return inner.ToInt64();
        }

        public override uint ToUInt32() {
            return inner.ToUInt32();
        }

        public override short ToInt16() {
            return inner.ToInt16();
        }

        public override StackValue Clone() {
            return new UIntPtrNode(nativeValue);
        }

        public override bool ToBoolean() {
            return nativeValue != UIntPtr.Zero;
        }

        public override double ToDouble() {
            return inner.ToDouble();
        }

        public override object GetValue() {
            return nativeValue;
        }

        public override int ToInt32() {
            return inner.ToInt32();
        }

        public override ushort ToUInt16() {
            return inner.ToUInt16();
        }

        /// <summary>
        /// The inner reader is rebuilt here, and every conversion except ToBoolean and ToNativeUInt
        /// goes through it.
        /// </summary>
        public override void SetValue(object value) {
            nativeValue = (nuint)value;
            inner = CreateReader(nativeValue);
        }

        public override sbyte ToSByte() {
            return inner.ToSByte();
        }

        public override IntPtr ToIntPtr() {
            return inner.ToIntPtr();
        }

        public override byte ToByte() {
            return inner.ToByte();
        }

        public override nuint ToNativeUInt() {
            return nativeValue;
        }

        public override float ToSingle() {
            return inner.ToSingle();
        }

        /// <summary>
        /// The holder width follows the process pointer size. On 32-bit, addresses at or above
        /// 0x80000000 are stored as negative ints.
        /// </summary>
        private static Interpreter.StackValue CreateReader(UIntPtr pointer) {
            if (IntPtr.Size != 4)
            {
                return new Interpreter.BinaryOperation((long)pointer.ToUInt64());
            }
            var ext = pointer.ToUInt32();
            return new Interpreter.Int32Value((int)ext);
        }

        /// <summary>
        /// With 4-byte pointers the value is narrowed through the 32-bit overflow check; any other
        /// pointer size goes to ValueFactory.Reduce.
        /// </summary>
        public static Interpreter.StackValue Resolve(Interpreter.StackValue value) {
            var num = IntPtr.Size;
            if (num != 4)
            {
                return Interpreter.ValueFactory.Reduce(value);
            }

            return ObjectFactory.Widen(value);
        }

        public override Type GetValueType() {
            return typeof(UIntPtr);
        }
    }

    private sealed class Entry
    {
        private int firstValue;

        private int secondValue;

        private byte flagByte;

        public Entry(byte flag, int first, int second)
        {
            flagByte = flag;
            firstValue = first;
            secondValue = second;
        }

        public byte GetFlag()
        {
            return flagByte;
        }

        public int GetSecond()
        {
            return secondValue;
        }

        public int GetFirst()
        {
            return firstValue;
        }
    }

    private sealed class DelegatingAccessor : ValueAccessor
    {
        private Interpreter.StackValue target;

        public DelegatingAccessor(Interpreter.StackValue value)
        {
            target = value;
        }

        public override object GetValue()
        {
            return target.GetValue();
        }

        public override void SetFieldValue(FieldInfo field, object value)
        {
            target.SetFieldValue(field, value);
        }

        public override object GetFieldValue(FieldInfo field)
        {
            return target.GetFieldValue(field);
        }

        public override void SetValue(object value)
        {
            target.SetValue(value);
        }

        /// <summary>
        /// The copy shares the same target, so writes through either accessor change the same
        /// value.
        /// </summary>
        public override Interpreter.StackValue Clone()
        {
            return new DelegatingAccessor(target);
        }

        public override Type GetValueType()
        {
            return target.GetValueType();
        }
    }

    private sealed class SByteNode : Interpreter.StackValue {
        private sbyte sbyteValue;

        public override void SetValue(object value) {
            sbyteValue = Convert.ToSByte(value);
        }

        public override byte ToByte() {
            return (byte)sbyteValue;
        }

        public override sbyte ToSByte() {
            return sbyteValue;
        }

        /// <summary>
        /// Sign extension applies, so -1 becomes 65535, and ToUInt32 turns -1 into 4294967295.
        /// </summary>
        public override ushort ToUInt16() {
            return (ushort)sbyteValue;
        }

        public override Interpreter.StackValue Clone() {
            return new Interpreter.SByteNode(sbyteValue);
        }

        public override short ToInt16() {
            return sbyteValue;
        }

        public override Interpreter.NumericValue ToValueHolder() {
            return new Interpreter.Int32Value(ToInt32());
        }

        public override object GetValue() {
            return sbyteValue;
        }

        public override int ToInt32() {
            return sbyteValue;
        }

        public override uint ToUInt32() {
            return (uint)sbyteValue;
        }

        /// <summary>
        /// Unlike Promote and Widen, this ignores bit 16 and always checks against the signed limit
        /// 127.
        /// </summary>
        public static Interpreter.StackValue Extend(Interpreter.StackValue source) {
            var num = 0;
            var num2 = source.ToUInt64();
            if (num2 > 127UL)
            {
                num |= 64;
            }

            // The low byte is sign-extended, so 200 becomes -56 with bit 64 set.
            var cc = new Int32Value((sbyte)num2);
            source = cc;
            source.SetIndex(num);
            return source;
        }

        public SByteNode(sbyte value)
        {
            sbyteValue = value;
        }
    }

    private sealed partial class BoolValue : Interpreter.StackValue {
        private bool boolValue;

        public override object GetValue() {
            return boolValue;
        }

        public override Interpreter.NumericValue ToValueHolder() {
            return new Int32Value(ToInt32());
        }

        public override void SetValue(object value) {
            boolValue = Convert.ToBoolean(value);
        }

        public override Interpreter.StackValue Clone() {
            return new BoolValue(boolValue);
        }

        /// <summary>
        /// True maps to 1 and false to 0, which is what ToValueHolder wraps.
        /// </summary>
        public override int ToInt32() {
            return (!boolValue)
                ? 0 : 1;
        }
    }

    private sealed partial class MetadataBlock
    {
        private uint flags;

        private Type[] parameterTypes;

        private Type returnType;

        private Interpreter.ElementKind kind;
    }
}
