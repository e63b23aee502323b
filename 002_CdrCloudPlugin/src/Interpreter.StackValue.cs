/*
 * Defines the interpreter's stack value cells: an abstract StackValue base and subclasses that
 * each hold one kind of value (byte, short, ulong, pointer, boxed struct and others) and convert
 * it on demand. The base sends most conversions through GetValue and System.Convert, and
 * subclasses override the ones where a plain truncating or sign-extending cast is wanted.
 * ConvertTo picks the subclass for a target type, and Clone gives a new cell of the same kind. The
 * static Narrow and CastTo helpers return an Int32Value that carries either a converted value or
 * flag bits. The Narrow helpers read bit 16 of the source's index and store their own bits into
 * the result's index through SetIndex.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class Interpreter
{
    private sealed partial class AddressOps : StackValue
    {
        /// <summary>
        /// Zero-extends the held byte, so 200 stays 200 rather than becoming -56.
        /// </summary>
        public override int ToInt32()
        {
            return byteValue;
        }

        /// <summary>
        /// Widens to an Int32Value, so byte cells take part in arithmetic as 32-bit integers.
        /// </summary>
        public override NumericValue ToValueHolder()
        {
            return new Int32Value(ToInt32());
        }

        public override StackValue Clone()
        {
            return new AddressOps(byteValue);
        }

        public override object GetValue()
        {
            return byteValue;
        }

        /// <summary>
        /// Truncates the source to its low byte and puts flag 64 into the result's index when the
        /// value does not fit. The limit is 255 when bit 16 of the source index is set and 127
        /// otherwise. Example: raw 200 with bit 16 clear gives an Int32Value of 200 flagged 64;
        /// with bit 16 set it gives 200 with no flag.
        /// </summary>
        public static StackValue NarrowToByte(StackValue value)
        {
            // Reads through ToUInt64, so the source's own conversion (Convert or an override)
            // decides what raw holds.
            ulong raw = value.ToUInt64();
            int flags = 0;
            if ((value.GetIndex() & 16) != 0)
            {
                if (raw > 255)
                    flags |= 64;
            }
            else
            {
                if (raw > 127)
                    flags |= 64;
            }
            StackValue result = new Int32Value((byte)raw);
            result.SetIndex(flags);
            return result;
        }
    }

    private sealed partial class HandleValue : NumericValue
    {
        /// <summary>
        /// Holds null or a boxed value type; SetValue rejects anything else.
        /// </summary>
        private object boxedValue;

        /// <summary>
        /// Builds a shallow copy: a fresh instance of the same struct type from its default
        /// constructor, then every instance field, public or not, copied by reflection. Fields that
        /// hold references still point at the same objects in both copies. A null box clones to a
        /// null box.
        /// </summary>
        public override StackValue Clone()
        {
            object copy = null;
            if (boxedValue != null)
            {
                Type type = boxedValue.GetType();
                FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                copy = Activator.CreateInstance(type);
                for (int i = 0; i < fields.Length; i++)
                {
                    FieldInfo field = fields[i];
                    field.SetValue(copy, field.GetValue(boxedValue));
                }
            }
            return new HandleValue(copy);
        }

        public override object GetValue()
        {
            return boxedValue;
        }

        public override void SetValue(object value)
        {
            if (value != null && !(value is ValueType))
                throw new ArgumentException();
            boxedValue = value;
        }
    }

    private sealed class Int16Node : StackValue
    {
        private short shortValue;

        public override StackValue Clone()
        {
            return new Int16Node(shortValue);
        }

        public override short ToInt16()
        {
            return shortValue;
        }

        /// <summary>
        /// Truncates to the low 16 bits and sets flag 64 when the unsigned source exceeds 32767;
        /// unlike NarrowToByte it does not consult bit 16 of the source index. Example: raw 40000
        /// gives an Int32Value of -25536 flagged 64.
        /// </summary>
        public static StackValue NarrowToInt16(StackValue value)
        {
            ulong raw = value.ToUInt64();
            int flags = 0;
            if (raw > 32767)
                flags |= 64;
            StackValue result = new Int32Value((short)raw);
            result.SetIndex(flags);
            return result;
        }

        public override int ToInt32()
        {
            return shortValue;
        }

        /// <summary>
        /// The casts sign-extend or truncate: a held -1 gives 4294967295 here and 65535 from
        /// ToUInt16, while ToSByte and ToByte keep only the low 8 bits.
        /// </summary>
        public override uint ToUInt32()
        {
            return (uint)shortValue;
        }

        public override ushort ToUInt16()
        {
            return (ushort)shortValue;
        }

        public override object GetValue()
        {
            return shortValue;
        }

        public override NumericValue ToValueHolder()
        {
            return new Int32Value(ToInt32());
        }

        /// <summary>
        /// Convert.ToInt16 throws OverflowException outside -32768..32767 and rounds non-integral
        /// numbers.
        /// </summary>
        public override void SetValue(object value)
        {
            shortValue = Convert.ToInt16(value);
        }

        public override sbyte ToSByte()
        {
            return (sbyte)shortValue;
        }

        public override Type GetValueType()
        {
            return typeof(short);
        }

        public override byte ToByte()
        {
            return (byte)shortValue;
        }

        public Int16Node(short value)
        {
            shortValue = value;
        }
    }

    /// <summary>
    /// Base for numeric cells that report themselves as leaves; StackValue's IsLeaf default is
    /// false.
    /// </summary>
    private abstract class ValueAccessor : NumericValue
    {
        public override bool IsLeaf()
        {
            return true;
        }
    }

    private sealed partial class PointerNode : StackValue
    {
        /// <summary>
        /// targetType is the pointer type reported by GetValueType; pointerValue is a
        /// System.Reflection.Pointer box or null.
        /// </summary>
        private Type targetType;
        private object pointerValue;

        /// <summary>
        /// Unboxes the reflection pointer to a raw address wrapped in BitOps, treating a null box
        /// as address zero.
        /// </summary>
        public override unsafe NumericValue ToValueHolder()
        {
            IntPtr address;
            if (pointerValue != null)
                address = new IntPtr(Pointer.Unbox(pointerValue));
            else
                address = IntPtr.Zero;
            return new BitOps(address);
        }

        /// <summary>
        /// Passes the same Pointer box, so both cells refer to the same address.
        /// </summary>
        public override StackValue Clone()
        {
            return new PointerNode(pointerValue, targetType);
        }

        public override object GetValue()
        {
            return pointerValue;
        }

        public override void SetValue(object value)
        {
            pointerValue = value;
        }

        public override Type GetValueType()
        {
            return targetType;
        }
    }

    private abstract partial class StackValue
    {
        /// <summary>
        /// Flag bits: the Narrow helpers read bit 16 of the source's index and write their own
        /// bits, such as 64, into the result's index.
        /// </summary>
        private int index;

        public abstract object GetValue();

        public abstract void SetValue(object value);

        public abstract StackValue Clone();

        public virtual void SetIndex(int value)
        {
            index = value;
        }

        /// <summary>
        /// Only an exact IntPtr succeeds; null, another integer type or a reflection Pointer box
        /// throws InvalidOperationException.
        /// </summary>
        public virtual IntPtr ToIntPtr()
        {
            object value = GetValue();
            Type type = value == null ? null : value.GetType();
            if (type == typeof(IntPtr))
                return (IntPtr)value;
            throw new InvalidOperationException();
        }

        /// <summary>
        /// The default conversions go through Convert on the held object, which gives zero, false
        /// or '\0' for null and throws on overflow or on values Convert cannot handle.
        /// </summary>
        public virtual sbyte ToSByte()
        {
            return Convert.ToSByte(GetValue());
        }

        public virtual double ToDouble()
        {
            return Convert.ToDouble(GetValue());
        }

        public virtual char ToChar()
        {
            return Convert.ToChar(GetValue());
        }

        /// <summary>
        /// A type test rather than a conversion: returns an Int32Value of 4 when the held object is
        /// null or assignable to type, else 0. Example: a held string tested against object gives
        /// 4, against int gives 0.
        /// </summary>
        public static StackValue CastTo(StackValue value, Type type)
        {
            object obj = value.GetValue();
            int result = 0;
            if (obj == null)
            {
                result |= 4;
            }
            else
            {
                Type actualType = obj.GetType();
                if (actualType == type || type.IsAssignableFrom(actualType))
                    result |= 4;
            }
            return new Int32Value(result);
        }

        protected StackValue()
        {
        }

        public virtual bool IsLeaf()
        {
            return false;
        }

        /// <summary>
        /// If a primitive is held but the field belongs to a struct, the primitive is taken as an
        /// address, a struct copy is read from there and written back after the change. ToIntPtr
        /// throws unless the value is an IntPtr.
        /// </summary>
        public virtual void SetFieldValue(FieldInfo field, object fieldValue)
        {
            object target = GetValue();
            bool atAddress = target != null && field.DeclaringType.IsValueType && target.GetType().IsPrimitive;
            if (atAddress)
                target = Marshal.PtrToStructure(ToIntPtr(), field.DeclaringType);
            // FieldInfo.SetValue changes the boxed copy, so the copy is written back to the
            // address, or the box is stored back, to keep the write.
            field.SetValue(target, fieldValue);
            if (atAddress)
                Marshal.StructureToPtr(target, ToIntPtr(), false);
            else if (target is ValueType)
                SetValue(target);
        }

        public virtual ushort ToUInt16()
        {
            return Convert.ToUInt16(GetValue());
        }

        /// <summary>
        /// Uses the same address rule as SetFieldValue, but a read needs no write-back.
        /// </summary>
        public virtual object GetFieldValue(FieldInfo field)
        {
            object target = GetValue();
            if (target != null && field.DeclaringType.IsValueType && target.GetType().IsPrimitive)
                target = Marshal.PtrToStructure(ToIntPtr(), field.DeclaringType);
            return field.GetValue(target);
        }

        public virtual Type GetValueType()
        {
            throw new InvalidOperationException();
        }

        public virtual ulong ToUInt64()
        {
            return Convert.ToUInt64(GetValue());
        }

        public virtual byte ToByte()
        {
            return Convert.ToByte(GetValue());
        }

        public virtual float ToSingle()
        {
            return Convert.ToSingle(GetValue());
        }

        /// <summary>
        /// Builds the cell kind that matches type, reading the current value through the matching
        /// To method.
        /// </summary>
        public unsafe StackValue ConvertTo(Type type)
        {
            // Enums are handled first because Type.GetTypeCode returns the underlying integer's
            // code for an enum, which would otherwise turn it into a plain integer cell. A held
            // non-enum value is converted with Enum.ToObject; a null value yields an EnumNode
            // holding null.
            if (type.IsEnum)
            {
                object value = GetValue();
                if (value != null && !(value is Enum))
                    value = Enum.ToObject(type, value);
                return new EnumNode((Enum)value);
            }

            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return new BoolValue(ToBoolean());
                case TypeCode.Char:
                    return new CharNode(ToChar());
                case TypeCode.SByte:
                    return new SByteNode(ToSByte());
                case TypeCode.Byte:
                    return new AddressOps(ToByte());
                case TypeCode.Int16:
                    return new Int16Node(ToInt16());
                case TypeCode.UInt16:
                    return new Dereferencer(ToUInt16());
                case TypeCode.Int32:
                    return new Int32Value(ToInt32());
                case TypeCode.UInt32:
                    return new ObjectFactory(ToUInt32());
                case TypeCode.Int64:
                    return new BinaryOperation(ToInt64());
                case TypeCode.UInt64:
                    return new ValueFactory(ToUInt64());
                case TypeCode.Single:
                    return new ArithmeticOps(ToSingle());
                case TypeCode.Double:
                    return new Converter(ToDouble());
            }

            // IntPtr and UIntPtr are tested before IsValueType because both are value types and
            // would otherwise land in a HandleValue. Other structs, decimal and DateTime included,
            // reach the HandleValue branch.
            if (type == typeof(IntPtr))
                return new BitOps(ToIntPtr());
            if (type == typeof(UIntPtr))
                return new UIntPtrNode(ToUIntPtr());
            if (type.IsValueType)
                return new HandleValue(GetValue());
            // Pointer types are not value types in reflection, so they get here; the address is
            // boxed as a reflection Pointer of the target type.
            if (type.IsPointer)
            {
                IntPtr address = ToIntPtr();
                return new PointerNode(Pointer.Box(address.ToPointer(), type), type);
            }
            // Reference types, strings included, fall through to an ObjectValue around the held
            // object.
            return new ObjectValue(GetValue());
        }

        public virtual NumericValue ToValueHolder()
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Reports only flags, not a converted value: the result is 64 when the source is NaN or
        /// infinite and 0 otherwise, read as float when bit 16 of the index is set and as double
        /// when it is not. Example: double 1e300 gives 0, since only NaN and infinity are flagged.
        /// </summary>
        public static StackValue NarrowToInt32(StackValue value)
        {
            int flags = 0;
            if ((value.GetIndex() & 16) != 0)
            {
                float single = value.ToSingle();
                if (float.IsNaN(single) || float.IsInfinity(single))
                    flags |= 64;
            }
            else
            {
                double number = value.ToDouble();
                if (double.IsNaN(number) || double.IsInfinity(number))
                    flags |= 64;
            }
            return new Int32Value(flags);
        }

        public virtual int ToInt32()
        {
            return Convert.ToInt32(GetValue());
        }

        public virtual uint ToUInt32()
        {
            return Convert.ToUInt32(GetValue());
        }

        public virtual int GetIndex()
        {
            return index;
        }

        public virtual bool ToBoolean()
        {
            return Convert.ToBoolean(GetValue());
        }

        public virtual long ToInt64()
        {
            return Convert.ToInt64(GetValue());
        }

        public virtual short ToInt16()
        {
            return Convert.ToInt16(GetValue());
        }
    }

    private sealed partial class ValueFactory : StackValue
    {
        /// <summary>
        /// The overrides use unchecked casts, so values wrap instead of throwing: ulong.MaxValue
        /// gives -1 from ToInt64, and 70000 gives 4464 from ToInt16 but stays 70000 from ToUInt32.
        /// </summary>
        private ulong ulongValue;

        public override uint ToUInt32()
        {
            return (uint)ulongValue;
        }

        public override long ToInt64()
        {
            return (long)ulongValue;
        }

        public override object GetValue()
        {
            return ulongValue;
        }

        public override ulong ToUInt64()
        {
            return ulongValue;
        }

        public override short ToInt16()
        {
            return (short)ulongValue;
        }
    }
}
