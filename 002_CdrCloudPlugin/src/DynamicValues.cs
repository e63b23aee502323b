using System;

public partial class DynamicValues
{
    private sealed partial class BooleanValue : DynamicValues.StackValue
    {
        public override int ToInt32()
        {
            // True maps to 1 and false to 0, the form that integer opcodes expect.
            return boolValue ? 1 : 0;
        }
        public override DynamicValues.Expression Wrap()
        {
            // A boolean becomes an IntValue when wrapped, so later arithmetic sees 0 or 1.
            return new DynamicValues.IntValue(ToInt32());
        }
        public override DynamicValues.StackValue Clone()
        {
            return new DynamicValues.BooleanValue(boolValue);
        }
        public override void SetObject(object value)
        {
            // Convert.ToBoolean treats any non-zero number as true, and null as false.
            boolValue = Convert.ToBoolean(value);
        }
    }
    private sealed class SynchronizedValue : DynamicValues.Expression
    {
        /// <summary>
        /// Every wrapped read is followed by a full memory barrier, and every write comes after
        /// one. This stops the processor from moving later accesses ahead of a read, or earlier
        /// accesses past a write.
        /// </summary>
        private DynamicValues.StackValue inner;
        public override uint ToUInt32()
        {
            uint result = inner.ToUInt32();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }
        public override DynamicValues.StackValue Clone()
        {
            // A synchronised cell cannot be copied. Cloning it would create a second, separate
            // cell that other readers never see.
            throw new System.InvalidOperationException();
        }
        public override int ToInt32()
        {
            int result = inner.ToInt32();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }
        public override short ToInt16()
        {
            short result = inner.ToInt16();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }
        public override void SetFieldValue(System.Reflection.FieldInfo field, object value)
        {
            System.Threading.Thread.MemoryBarrier();
            inner.SetFieldValue(field, value);
        }
        public override ushort ToUInt16()
        {
            ushort result = inner.ToUInt16();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }
        public override object GetBoxedValue()
        {
            object result = inner.GetBoxedValue();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }
        public override object GetFieldValue(System.Reflection.FieldInfo field)
        {
            object result = inner.GetFieldValue(field);
            System.Threading.Thread.MemoryBarrier();
            return result;
        }
        /// <summary>
        /// Type and emptiness checks skip the barrier because they only look at the kind of value,
        /// not its current contents.
        /// </summary>
        public override bool IsEmpty()
        {
            return inner.IsEmpty();
        }
        public override long ToInt64()
        {
            long result = inner.ToInt64();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }
        public override byte ToByte()
        {
            byte result = inner.ToByte();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }
        public override sbyte ToSByte()
        {
            sbyte result = inner.ToSByte();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }
        public override double ToDouble()
        {
            double result = inner.ToDouble();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }
        public override bool ToBoolean()
        {
            bool result = inner.ToBoolean();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }
        public override void SetObject(object value)
        {
            System.Threading.Thread.MemoryBarrier();
            inner.SetObject(value);
        }
        public override System.Type GetValueType()
        {
            return inner.GetValueType();
        }
        public override float ToSingle()
        {
            float result = inner.ToSingle();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }
        public override ulong ToUInt64()
        {
            ulong result = inner.ToUInt64();
            System.Threading.Thread.MemoryBarrier();
            return result;
        }
    }
    private sealed partial class MethodBaseValue : DynamicValues.Expression
    {
        private System.Reflection.MethodBase method;
        public override System.Type GetValueType()
        {
            return typeof(System.Reflection.MethodBase);
        }
        public override void SetObject(object value)
        {
            // The cast throws InvalidCastException for anything that is not a MethodBase. Null is
            // accepted, and ToIntPtr on null then throws.
            method = (System.Reflection.MethodBase)value;
        }
        public override DynamicValues.StackValue Clone()
        {
            return new DynamicValues.MethodBaseValue(method);
        }
        public override System.IntPtr ToIntPtr()
        {
            // Getting the function pointer may force the method to be compiled. The pointer is for
            // native code and is only valid while the method's runtime is loaded.
            System.RuntimeMethodHandle handle = method.MethodHandle;
            return handle.GetFunctionPointer();
        }
        public override object GetBoxedValue()
        {
            return method;
        }
    }
    private sealed class BinaryOperation : DynamicValues.Expression
    {
        private double number;
        public static DynamicValues.StackValue Negate(DynamicValues.StackValue operand)
        {
            // Negation goes through double, so a whole-number operand comes back as a floating
            // value; for example 5 becomes -5.0.
            double value = operand.ToDouble();
            return new DynamicValues.BinaryOperation(-value);
        }
        public override byte ToByte()
        {
            return (byte)number;
        }
        public static DynamicValues.StackValue Divide(DynamicValues.StackValue left,
            DynamicValues.StackValue right)
        {
            double dividend = left.ToDouble();
            double divisor = right.ToDouble();
            // Division by zero follows IEEE rules and gives infinity or NaN; no exception is
            // thrown.
            return new DynamicValues.BinaryOperation(dividend / divisor);
        }
        public override DynamicValues.StackValue Clone()
        {
            return new DynamicValues.BinaryOperation(number);
        }
        public static DynamicValues.StackValue ToDoubleValue(DynamicValues.StackValue operand)
        {
            return new DynamicValues.BinaryOperation(operand.ToDouble());
        }
        public override float ToSingle()
        {
            return (float)number;
        }
        public static DynamicValues.StackValue Multiply(DynamicValues.StackValue left,
            DynamicValues.StackValue right)
        {
            double first = left.ToDouble();
            double second = right.ToDouble();
            return new DynamicValues.BinaryOperation(first * second);
        }
        public override sbyte ToSByte()
        {
            return (sbyte)number;
        }
        public override ushort ToUInt16()
        {
            return (ushort)number;
        }
        public override short ToInt16()
        {
            return (short)number;
        }
        public static DynamicValues.StackValue FromUnsignedLong(DynamicValues.StackValue operand)
        {
            ulong raw = operand.ToUInt64();
            double value;
            // Tag bit 16 marks the operand as unsigned. Without it, the raw bits are read as
            // signed, so 0xFFFFFFFFFFFFFFFF becomes -1.0 instead of about 1.8e19.
            if ((operand.GetTag() & 16) == 0)
            {
                value = (long)raw;
            }
            else
            {
                value = raw;
            }
            return new DynamicValues.BinaryOperation(value);
        }
        public override double ToDouble()
        {
            return number;
        }
        public override System.IntPtr ToIntPtr()
        {
            long value;
            // On a 32-bit process the value is first cut to int. The IntPtr constructor that takes
            // a long throws OverflowException there for values outside the 32-bit range.
            if (System.IntPtr.Size != 4)
            {
                value = (long)number;
            }
            else
            {
                value = (int)number;
            }
            return new System.IntPtr(value);
        }
        public static DynamicValues.StackValue ConvertToInteger(DynamicValues.StackValue operand)
        {
            double value = operand.ToDouble();
            // The truncation goes through long first, so both signed and unsigned results start
            // from the same bit pattern. The branches below then check the range and adjust the
            // result.
            ulong result = (ulong)(long)value;
            int flags = 0;
            // In unsigned mode the accepted range is -1 < value < 2^64, both ends exclusive. So
            // -0.5 passes and truncates to 0, while -1.0 sets overflow flag 32.
            if ((operand.GetTag() & 16) != 0)
            {
                if (!(value > -1d && value < 1.8446744073709552e+19))
                {
                    flags |= 32;
                }
                // Results at or above 2^63 cannot come straight from a long cast. This step moves
                // them into the upper half of the ulong range, so the stored long keeps the
                // unsigned bit pattern.
                if ((double)result >= 9.223372036854776e+18)
                {
                    result = (ulong)(long)(value - 9.223372036854776e+18) +
                        unchecked((ulong)long.MinValue);
                }
            }
            else if (!(value > -9.223372036854778e+18 && value < 9.223372036854776e+18))
            {
                flags |= 32;
            }
            // The result always carries a fresh tag. Only overflow bit 32 can be set, and the
            // operand's unsigned bit 16 is not carried over.
            operand = new DynamicValues.LongValue((long)result);
            operand.SetTag(flags);
            return operand;
        }
        public static DynamicValues.StackValue Compare(DynamicValues.StackValue left,
            DynamicValues.StackValue right)
        {
            double first = left.ToDouble();
            double second = right.ToDouble();
            // Flag 2 means equal and flag 64 means less than. When neither is set, left is
            // greater, or at least one side is NaN, because NaN is neither equal to nor less than
            // anything.
            int flags = 0;
            if (first == second)
            {
                flags |= 2;
            }
            else if (first < second)
            {
                flags |= 64;
            }
            return new DynamicValues.IntValue(flags);
        }
        public static DynamicValues.StackValue Add(DynamicValues.StackValue left,
            DynamicValues.StackValue right)
        {
            double first = left.ToDouble();
            double second = right.ToDouble();
            return new DynamicValues.BinaryOperation(first + second);
        }
        public override object GetBoxedValue()
        {
            return number;
        }
        public static DynamicValues.StackValue Remainder(DynamicValues.StackValue left,
            DynamicValues.StackValue right)
        {
            double dividend = left.ToDouble();
            double divisor = right.ToDouble();
            // This uses the C# remainder, whose sign follows the dividend: -7.0 % 3.0 is -1.0. A
            // zero divisor gives NaN rather than an exception.
            return new DynamicValues.BinaryOperation(dividend % divisor);
        }
        public override char ToChar()
        {
            // Casting through ushort gives the usual 16-bit wrap-around, so 65601.0 becomes 'A'
            // (65).
            return (char)(ushort)number;
        }
        public override bool ToBoolean()
        {
            // Any non-zero value, NaN included, converts to true.
            return Convert.ToBoolean(number);
        }
        public override System.UIntPtr ToUIntPtr()
        {
            ulong value;
            // On 32-bit the UIntPtr constructor that takes a ulong throws for values above
            // uint.MaxValue, so the value is cut to uint first.
            if (System.IntPtr.Size == 4)
            {
                value = (uint)number;
            }
            else
            {
                value = (ulong)number;
            }
            return new System.UIntPtr(value);
        }
        public override ulong ToUInt64()
        {
            return (ulong)number;
        }
        public override int ToInt32()
        {
            return (int)number;
        }
        public override void SetObject(object value)
        {
            // An unboxing cast: the value must already be a boxed double. A boxed int or float
            // throws InvalidCastException.
            number = (double)value;
        }
        public override uint ToUInt32()
        {
            return (uint)number;
        }
        public override long ToInt64()
        {
            return (long)number;
        }
        public BinaryOperation(double value)
        {
            number = value;
        }
    }
    private sealed class ThirtyTwoBitOps : DynamicValues.StackValue
    {
        private ulong value;
        public override long ToInt64()
        {
            return (long)value;
        }
        public override short ToInt16()
        {
            return (short)value;
        }
        public override object GetBoxedValue()
        {
            return value;
        }
        public override void SetObject(object newValue)
        {
            // Convert.ToUInt64 throws OverflowException for negative inputs, so -1 cannot be
            // stored this way.
            value = Convert.ToUInt64(newValue);
        }
        public override ushort ToUInt16()
        {
            return (ushort)value;
        }
        public static DynamicValues.StackValue ConvertToLong(DynamicValues.StackValue operand)
        {
            ulong raw = operand.ToUInt64();
            int flags = 0;
            // Only a signed conversion can overflow here. Raw values above long.MaxValue, such as
            // 2^63, set flag 32 but still keep their bits when cast to long.
            if ((operand.GetTag() & 16) == 0 && raw > (ulong)long.MaxValue)
            {
                flags |= 32;
            }
            operand = new DynamicValues.LongValue((long)raw);
            // As with the double conversion, the new value's tag holds only the overflow bit.
            operand.SetTag(flags);
            return operand;
        }
        public override DynamicValues.Expression Wrap()
        {
            // Wrapping reads the bits as signed, so 2^64-1 becomes the long -1.
            return new DynamicValues.LongValue(ToInt64());
        }
        public override int ToInt32()
        {
            return (int)value;
        }
        public override sbyte ToSByte()
        {
            return (sbyte)value;
        }
        public override ulong ToUInt64()
        {
            return value;
        }
        public override uint ToUInt32()
        {
            return (uint)value;
        }
        public override DynamicValues.StackValue Clone()
        {
            return new DynamicValues.ThirtyTwoBitOps(value);
        }
        public override byte ToByte()
        {
            return (byte)value;
        }
        public ThirtyTwoBitOps(ulong value)
        {
            this.value = value;
        }
    }
    private abstract partial class StackValue
    {
        private int tag;
        public abstract object GetBoxedValue();
        public abstract void SetObject(object value);
        public abstract DynamicValues.StackValue Clone();
        public virtual bool ToBoolean()
        {
            return Convert.ToBoolean(GetBoxedValue());
        }
        public virtual sbyte ToSByte()
        {
            return Convert.ToSByte(GetBoxedValue());
        }
        public virtual int GetTag()
        {
            return tag;
        }
        public virtual void SetFieldValue(System.Reflection.FieldInfo field, object value)
        {
            object target = GetBoxedValue();
            // A value-type field cannot be read from a boxed primitive. When the stored value is a
            // primitive such as an address, the struct is copied from that address and the field
            // is read from the copy.
            if (target != null && field.DeclaringType.IsValueType &&
                target.GetType().IsPrimitive)
            {
                target = System.Runtime.InteropServices.Marshal.PtrToStructure(
                    ToIntPtr(), field.DeclaringType);
            }
            // FieldInfo.SetValue on a boxed struct changes only the box. Storing the box back
            // through SetObject is what makes the change stick in this cell. Without that step,
            // writes to struct fields would be lost.
            field.SetValue(target, value);
            if (target is System.ValueType)
            {
                SetObject(target);
            }
        }
        public virtual double ToDouble()
        {
            return Convert.ToDouble(GetBoxedValue());
        }
        public virtual uint ToUInt32()
        {
            return Convert.ToUInt32(GetBoxedValue());
        }
        public virtual object GetFieldValue(System.Reflection.FieldInfo field)
        {
            object target = GetBoxedValue();
            if (target != null && field.DeclaringType.IsValueType &&
                target.GetType().IsPrimitive)
            {
                target = System.Runtime.InteropServices.Marshal.PtrToStructure(
                    ToIntPtr(), field.DeclaringType);
            }
            return field.GetValue(target);
        }
        public virtual short ToInt16()
        {
            return Convert.ToInt16(GetBoxedValue());
        }
        public static DynamicValues.StackValue IsOfType(DynamicValues.StackValue value,
            System.Type type)
        {
            object boxed = value.GetBoxedValue();
            int flags = 0;
            // A null value counts as matching any type and sets flag 2. Callers cannot use this
            // flag alone to tell null apart from a real instance.
            if (boxed == null)
            {
                flags |= 2;
            }
            else
            {
                System.Type boxedType = boxed.GetType();
                // The exact-type check is covered by IsAssignableFrom as well; it only returns
                // early for the common case.
                if (boxedType == type || type.IsAssignableFrom(boxedType))
                {
                    flags |= 2;
                }
            }
            return new DynamicValues.IntValue(flags);
        }
        public virtual void SetTag(int value)
        {
            tag = value;
        }
        public virtual DynamicValues.Expression Wrap()
        {
            throw new System.InvalidOperationException();
        }
        public virtual System.Type GetValueType()
        {
            throw new System.InvalidOperationException();
        }
        public virtual float ToSingle()
        {
            return Convert.ToSingle(GetBoxedValue());
        }
    }
}
