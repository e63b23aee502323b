using System;
using System.Runtime.InteropServices;

public partial class ExecutionEngine
{
    private sealed partial class NativeSlot : ExecutionEngine.AccessorBase {
        public override object GetValue() {
            if (elementType.IsValueType) {
                // Every value type, primitives included, takes this branch, so the structure
                // marshaller does the read at the type's marshalled size.
                return Marshal.PtrToStructure(address, elementType);
            }
            // This is reached only when the element type is not a value type. The case is chosen
            // by the element type's TypeCode, and each read uses that type's width.
            switch (Type.GetTypeCode(elementType)) {
            case TypeCode.Char:
                return (char)Marshal.ReadInt16(address);
            case TypeCode.SByte:
                return (sbyte)Marshal.ReadByte(address);
            case TypeCode.Byte:
                return Marshal.ReadByte(address);
            case TypeCode.Int16:
                return Marshal.ReadInt16(address);
            case TypeCode.UInt16:
                return (ushort)Marshal.ReadInt16(address);
            case TypeCode.Int32:
                return Marshal.ReadInt32(address);
            case TypeCode.UInt32:
                return (uint)Marshal.ReadInt32(address);
            case TypeCode.Int64:
                return Marshal.ReadInt64(address);
            case TypeCode.UInt64:
                return (ulong)Marshal.ReadInt64(address);
            case TypeCode.Single:
                // The 4 bytes are read as an int and reinterpreted bit for bit, so no numeric
                // conversion takes place. For example, the bits 0x3F800000 come back as 1.0f.
                return BitConverter.ToSingle(BitConverter.GetBytes(Marshal.ReadInt32(address)), 0);
            case TypeCode.Double:
                return BitConverter.ToDouble(BitConverter.GetBytes(Marshal.ReadInt64(address)), 0);
            default:
                throw new ArgumentException();
            }
        }
        public override float ToSingle() {
            // The same bit reinterpretation as GetValue's Single case. The value is not converted
            // numerically.
            int value = Marshal.ReadInt32(address);
            byte[] bytes = BitConverter.GetBytes(value);
            return BitConverter.ToSingle(bytes, 0);
        }
        public override ulong ToUInt64() {
            return (ulong)Marshal.ReadInt64(address);
        }
        public override Type GetValueType() {
            // A slot stands for memory reached by address, so it reports the reflection Pointer
            // type rather than its element type.
            return typeof(System.Reflection.Pointer);
        }
        public override int ToInt32() {
            return Marshal.ReadInt32(address);
        }
        public override ushort ToUInt16() {
            return (ushort)Marshal.ReadInt16(address);
        }
        public override IntPtr ReadNativeInt() {
            // The read width follows the process: 4 bytes in a 32-bit process, 8 bytes otherwise.
            if (IntPtr.Size == 4) {
                return new IntPtr(Marshal.ReadInt32(address));
            }
            return new IntPtr(Marshal.ReadInt64(address));
        }
        public override char ToChar() {
            short value = Marshal.ReadInt16(address);
            return (char)value;
        }
        public override double ToDouble() {
            long value = Marshal.ReadInt64(address);
            byte[] bytes = BitConverter.GetBytes(value);
            return BitConverter.ToDouble(bytes, 0);
        }
        public override long ToInt64() {
            return Marshal.ReadInt64(address);
        }
        public override byte ToByte() {
            return Marshal.ReadByte(address);
        }
        public override ExecutionEngine.IValue Clone() {
            // The new slot is built from the same address and element type. The bytes at that
            // address are not duplicated here.
            IntPtr value = address;
            Type type = elementType;
            return new NativeSlot(value, type);
        }
        public override uint ToUInt32() {
            return (uint)Marshal.ReadInt32(address);
        }
        public override void SetValue(object value) {
            if (value == null) {
                throw new ArgumentException();
            }
            if (elementType.IsValueType) {
                // Passing false for fDeleteOld means whatever structure was already at the address
                // is not released before being overwritten.
                Marshal.StructureToPtr(value, address, false);
                return;
            }
            // Unlike GetValue, the case comes from the runtime type of the argument, so the width
            // written follows the value passed in, not the element type.
            switch (Type.GetTypeCode(value.GetType())) {
            case TypeCode.Char:
                Marshal.WriteInt16(address, Convert.ToChar(value));
                return;
            case TypeCode.SByte:
                Marshal.WriteByte(address, (byte)Convert.ToSByte(value));
                return;
            case TypeCode.Byte:
                Marshal.WriteByte(address, Convert.ToByte(value));
                return;
            case TypeCode.Int16:
                Marshal.WriteInt16(address, Convert.ToInt16(value));
                return;
            case TypeCode.UInt16:
                // Unsigned values are narrowed to the signed type of the same width, which keeps
                // the bits. For example, ushort 65535 is written as short -1, which is 0xFFFF.
                Marshal.WriteInt16(address, (short)Convert.ToUInt16(value));
                return;
            case TypeCode.Int32:
                Marshal.WriteInt32(address, Convert.ToInt32(value));
                return;
            case TypeCode.UInt32:
                Marshal.WriteInt32(address, (int)Convert.ToUInt32(value));
                return;
            case TypeCode.Int64:
                Marshal.WriteInt64(address, Convert.ToInt64(value));
                return;
            case TypeCode.UInt64:
                Marshal.WriteInt64(address, (long)Convert.ToUInt64(value));
                return;
            case TypeCode.Single:
                // The float's bits are turned into an int and stored, mirroring the read in
                // GetValue and ToSingle.
                Marshal.WriteInt32(address, BitConverter.ToInt32(BitConverter.GetBytes(Convert.ToSingle(value)), 0));
                return;
            case TypeCode.Double:
                Marshal.WriteInt64(address, BitConverter.ToInt64(BitConverter.GetBytes(Convert.ToDouble(value)), 0));
                return;
            default:
                throw new ArgumentException();
            }
        }
        public override short ToInt16() {
            return Marshal.ReadInt16(address);
        }
        public override UIntPtr ReadNativeUInt() {
            if (IntPtr.Size != 4) {
                ulong value = (ulong)Marshal.ReadInt64(address);
                return new UIntPtr(value);
            }
            // On 32 bits the int is widened through uint, so it is zero-extended. An int read of
            // -1 becomes 0xFFFFFFFF, not a 64-bit all-ones value.
            ulong value2 = (uint)Marshal.ReadInt32(address);
            return new UIntPtr(value2);
        }
        public override sbyte ToSByte() {
            return (sbyte)Marshal.ReadByte(address);
        }
    }
    private sealed partial class Int16Value : ExecutionEngine.IValue {
        private short shortValue;
        public override object GetValue() {
            return shortValue;
        }
        public override ExecutionEngine.IValue Clone() {
            return new ExecutionEngine.Int16Value(shortValue);
        }
        public override int ToInt32() {
            return shortValue;
        }
        public override ushort ToUInt16() {
            return (ushort)shortValue;
        }
        public override byte ToByte() {
            return (byte)shortValue;
        }
        public override uint ToUInt32() {
            return (uint)shortValue;
        }
        public override sbyte ToSByte() {
            return (sbyte)shortValue;
        }
        public override short ToInt16() {
            return shortValue;
        }
        public override ExecutionEngine.ValueBase ToStackValue() {
            // The value is widened to a 32-bit holder with its sign kept, so a stored -5 becomes
            // Int32Value -5.
            return new ExecutionEngine.Int32Value(ToInt32());
        }
        public override void SetValue(object value) {
            // Convert.ToInt16 throws OverflowException when the value is out of range, such as
            // 40000, rather than wrapping it.
            shortValue = Convert.ToInt16(value);
        }
        public static ExecutionEngine.IValue ToShortValue(ExecutionEngine.IValue value) {
            ulong raw = value.ToUInt64();
            // Bit 0 of the index marks an unsigned source. Bit 2 of the returned index is raised
            // when the source, read as unsigned or signed, does not fit a short.
            bool isUnsigned = (value.GetIndex() & 1) != 0;
            int flags = 0;
            // Unsigned example: a raw value of 40000 is above 32767, so the flag is set and the
            // stored value is (short)40000, which is -25536. Signed example: -1 arrives as
            // 0xFFFFFFFFFFFFFFFF, and both (long)raw and (short)raw are -1, so no flag is set.
            if (isUnsigned ? raw > (ulong)short.MaxValue : (long)raw != (short)raw) {
                flags |= 2;
            }
            // The result is an Int32Value holding the sign-extended short. SetIndex replaces the
            // whole index, so the source's unsigned bit is not carried over.
            value = new ExecutionEngine.Int32Value((short)raw);
            value.SetIndex(flags);
            return value;
        }
    }
    private sealed partial class DoubleValue : ExecutionEngine.ValueBase {
        private double doubleValue;
        public override object GetValue() {
            return doubleValue;
        }
        public static ExecutionEngine.IValue Divide(ExecutionEngine.IValue left, ExecutionEngine.IValue right) {
            return new ExecutionEngine.DoubleValue(left.ToDouble() / right.ToDouble());
        }
        public static ExecutionEngine.IValue Add(ExecutionEngine.IValue left, ExecutionEngine.IValue right) {
            return new ExecutionEngine.DoubleValue(left.ToDouble() + right.ToDouble());
        }
        public override UIntPtr ReadNativeUInt() {
            ulong result;
            if (IntPtr.Size == 4) {
                // The native-sized result comes from truncation toward zero, at 32 or 64 bits
                // depending on IntPtr.Size.
                result = (uint)doubleValue;
            } else {
                result = (ulong)doubleValue;
            }
            return new UIntPtr(result);
        }
        public static ExecutionEngine.IValue Negate(ExecutionEngine.IValue value) {
            return new ExecutionEngine.DoubleValue(-value.ToDouble());
        }
        public override float ToSingle() {
            return (float)doubleValue;
        }
        public override ExecutionEngine.IValue Clone() {
            return new ExecutionEngine.DoubleValue(doubleValue);
        }
        public static ExecutionEngine.IValue FromUInt64(ExecutionEngine.IValue value) {
            ulong raw = value.ToUInt64();
            double result;
            // Bit 0 of the index picks how the 64 raw bits are read. For 0xFFFFFFFFFFFFFFFF, the
            // unsigned reading gives about 1.8446744073709552E19 and the signed reading gives -1.
            if ((value.GetIndex() & 1) != 0) {
                result = raw;
            } else {
                result = (long)raw;
            }
            return new ExecutionEngine.DoubleValue(result);
        }
        public override long ToInt64() {
            return (long)doubleValue;
        }
        public override char ToChar() {
            return (char)(ushort)doubleValue;
        }
        public static ExecutionEngine.IValue Multiply(ExecutionEngine.IValue left, ExecutionEngine.IValue right) {
            return new ExecutionEngine.DoubleValue(left.ToDouble() * right.ToDouble());
        }
        public static ExecutionEngine.IValue CopyValue(ExecutionEngine.IValue value) {
            return new ExecutionEngine.DoubleValue(value.ToDouble());
        }
        public override bool ToBoolean() {
            // Any nonzero value is true and 0.0 is false.
            return Convert.ToBoolean(doubleValue);
        }
        public override ushort ToUInt16() {
            return (ushort)doubleValue;
        }
        public override short ToInt16() {
            return (short)doubleValue;
        }
        public override double ToDouble() {
            return doubleValue;
        }
        public override void SetValue(object value) {
            // This is an unboxing cast, so the argument must be a boxed double. A boxed float or
            // int throws InvalidCastException.
            doubleValue = (double)value;
        }
        public static ExecutionEngine.IValue Remainder(ExecutionEngine.IValue left, ExecutionEngine.IValue right) {
            return new ExecutionEngine.DoubleValue(left.ToDouble() % right.ToDouble());
        }
        public override ulong ToUInt64() {
            return (ulong)doubleValue;
        }
        public static ExecutionEngine.IValue ToInteger64Value(ExecutionEngine.IValue value) {
            double source = value.ToDouble();
            ulong result = (ulong)(long)source;
            int flags = 0;
            if ((value.GetIndex() & 1) != 0) {
                // For an unsigned target, a source outside the open range from -1 to 2^64 is
                // flagged. For example, -0.5 passes and truncates to 0.
                if (!(source > -1d && source < 1.8446744073709552E+19)) {
                    flags |= 2;
                }
                // When result reads as 2^63 or more, it is rebuilt from source minus 2^63, and the
                // top bit is added back through long.MinValue. For a source of 1e19, shifted is
                // 776627963145224192, and adding long.MinValue gives the bits of
                // 10000000000000000000.
                if ((double)result >= 9.223372036854776E+18) {
                    double shifted = source - 9.223372036854776E+18;
                    result = (ulong)((long)(ulong)shifted + long.MinValue);
                }
            } else if (!(source > -9.223372036854778E+18 && source < 9.223372036854776E+18)) {
                flags |= 2;
            }
            value = new ExecutionEngine.Int64Value((long)result);
            value.SetIndex(flags);
            return value;
        }
        public override sbyte ToSByte() {
            double value = doubleValue;
            return (sbyte)value;
        }
        public override byte ToByte() {
            double value = doubleValue;
            return (byte)value;
        }
        public override uint ToUInt32() {
            double value = doubleValue;
            return (uint)value;
        }
        public static ExecutionEngine.IValue Compare(ExecutionEngine.IValue left, ExecutionEngine.IValue right) {
            double first = left.ToDouble();
            double second = right.ToDouble();
            int flags = 0;
            // The result code is 4 for equal and 32 for less, so Compare(1.0, 2.0) gives 32.
            // Greater values, and any comparison involving NaN, give 0, because all comparisons
            // with NaN are false.
            if (first == second) {
                flags |= 4;
            } else if (first < second) {
                flags |= 32;
            }
            return new ExecutionEngine.Int32Value(flags);
        }
        public override int ToInt32() {
            double value = doubleValue;
            // Narrowing casts like this truncate toward zero: 2.9 gives 2 and -2.9 gives -2.
            return (int)value;
        }
        public override IntPtr ReadNativeInt() {
            long result;
            if (IntPtr.Size != 4) {
                result = (long)doubleValue;
            } else {
                result = (int)doubleValue;
            }
            return new IntPtr(result);
        }
    }
}
