/*
 * Three stack-cell kinds for an IL evaluator: a wrapper around a reflected method, a 32-bit
 * integer with static arithmetic and compare helpers, and a value read and written through an
 * unmanaged address by element type. The integer helpers take bit 0 of an operand's GetInt32() as
 * an unsigned-mode switch. They also store result flag bits on the returned value through
 * SetInt32, using 4 for signed overflow and 32 for unsigned carry or overflow. The compare helper
 * uses 8 for less-than and 64 for equality.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;

public partial class ILRewriter
{
  private sealed partial class MethodBaseValue : ILRewriter.CellBase
  {
    private MethodBase method;

    public override void SetRawValue(object value)
    {
      method = (MethodBase)value;
    }
    /// <summary>
    /// The new wrapper points at the same MethodBase instance, so both cells name one method.
    /// </summary>
    public override ILRewriter.StackValue Copy()
    {
      return new ILRewriter.MethodBaseValue(method);
    }
    /// <summary>
    /// Gives the entry address taken from the method's runtime handle, not a managed object
    /// reference.
    /// </summary>
    public override IntPtr ToNativeInt()
    {
      return method.MethodHandle.GetFunctionPointer();
    }
    public override object GetRawValue()
    {
      return method;
    }
  }

  private sealed partial class IntValue : ILRewriter.CellBase
  {
    private int intValue;

    public static ILRewriter.StackValue ShiftRight(ILRewriter.StackValue value, ILRewriter.StackValue shift)
    {
      // Bit 0 chooses a logical shift. For value -8 (0xFFFFFFF8) shifted by 1, the unsigned path
      // gives 0x7FFFFFFC and the signed path gives -4. C# masks the count to its low 5 bits on
      // both paths.
      if ((shift.GetInt32() & 1) != 0)
      {
        uint unsignedResult = value.ToUInt32() >> shift.ToInt32();
        return new ILRewriter.IntValue((int)(unsignedResult));
      }
      int signedResult = value.ToInt32() >> shift.ToInt32();
      return new ILRewriter.IntValue((int)(signedResult));
    }
    public static ILRewriter.StackValue FromInt64(ILRewriter.StackValue value)
    {
      // Reading as unsigned means a negative 64-bit input also exceeds int.MaxValue, so it sets
      // flag 4.
      ulong raw = value.ToUInt64();
      int flags = 0;
      if (raw > int.MaxValue)
      {
        flags |= 4;
      }
      // Keeps only the low 32 bits. For example, 0x1_0000_0005 becomes 5 with flag 4 set.
      ILRewriter.StackValue result = new ILRewriter.IntValue((int)raw);
      result.SetInt32(flags);
      return result;
    }
    public override char ToChar()
    {
      return (char)intValue;
    }
    public override sbyte ToSByte()
    {
      return (sbyte)intValue;
    }
    public override bool ToBoolean()
    {
      return (intValue != 0);
    }
    public override double ToDouble()
    {
      return intValue;
    }
    public override ushort ToUInt16()
    {
      return (ushort)(intValue);
    }
    public override IntPtr ToNativeInt()
    {
      return new IntPtr(intValue);
    }
    public static ILRewriter.StackValue Divide(ILRewriter.StackValue dividend, ILRewriter.StackValue divisor)
    {
      // Bit 0 of the divisor selects unsigned division. A zero divisor throws on either path, and
      // int.MinValue / -1 throws on the signed path.
      if ((divisor.GetInt32() & 1) != 0)
      {
        uint quotient = dividend.ToUInt32() / divisor.ToUInt32();
        return new ILRewriter.IntValue((int)quotient);
      }
      int left = dividend.ToInt32();
      return new ILRewriter.IntValue(left / (divisor.ToInt32()));
    }
    public static ILRewriter.StackValue Add(ILRewriter.StackValue left, ILRewriter.StackValue right)
    {
      uint a = left.ToUInt32();
      uint b = right.ToUInt32();
      uint sum = a + b;
      ILRewriter.IntValue result = new ILRewriter.IntValue((int)sum);
      int flags = 0;
      // Flag 4 marks signed overflow, where both operands differ in sign from the sum. For
      // example, 0x7FFFFFFF + 1 gives 0x80000000.
      if (((a ^ sum) & (b ^ sum) & 0x80000000u) != 0)
      {
        flags |= 4;
      }
      // The top bit of this expression is the unsigned carry out of bit 31. For example,
      // 0xFFFFFFFF + 1 gives sum 0: a^b is 0xFFFFFFFE, b^sum is 1, their AND is 0, so a's top bit
      // sets flag 32.
      if (((a ^ ((a ^ b) & (b ^ sum))) & 0x80000000u) != 0)
      {
        flags |= 32;
      }
      result.SetInt32(flags);
      return result;
    }
    public override int ToInt32()
    {
      return intValue;
    }
    public override void SetRawValue(object value)
    {
      // Convert.ToInt32 rounds fractional inputs to the nearest even integer and throws when the
      // value falls outside the int range.
      intValue = Convert.ToInt32(value);
    }
    public static ILRewriter.StackValue Multiply(ILRewriter.StackValue left, ILRewriter.StackValue right)
    {
      uint a = left.ToUInt32();
      uint b = right.ToUInt32();
      // Widening to ulong before multiplying keeps the high word. For example, 0x10000 * 0x10000
      // gives 0x1_0000_0000, so low is 0.
      ulong product = (ulong)a * b;
      uint low = (uint)product;
      ILRewriter.IntValue result = new ILRewriter.IntValue((int)low);
      int flags = 0;
      if ((right.GetInt32() & 1) != 0)
      {
        // In unsigned mode, any bit in the high word means the 32-bit result lost data, so flag 32
        // is set.
        if ((product & 0xFFFFFFFF00000000UL) != 0)
        {
          flags |= 32;
        }
      }
      else
      {
        // Signed mode redoes the product with sign extension and sets flag 4 when it differs from
        // the truncated low word read as signed.
        long signedProduct = (long)(int)a * (int)b;
        if (signedProduct != (int)low)
        {
          flags |= 4;
        }
      }
      result.SetInt32(flags);
      return result;
    }
    public static ILRewriter.StackValue ShiftLeft(ILRewriter.StackValue value, ILRewriter.StackValue shift)
    {
      // The shift count is masked to 5 bits, so a shift of 33 acts as a shift of 1.
      return new ILRewriter.IntValue(value.ToInt32() << shift.ToInt32());
    }
    public override float ToSingle()
    {
      return intValue;
    }
    public static ILRewriter.StackValue Minimum(ILRewriter.StackValue left, ILRewriter.StackValue right)
    {
      // This returns only flag bits, never either operand. A greater-than result leaves 0. For
      // example, signed left 3 and right 5 give 8.
      int flags = 0;
      if ((right.GetInt32() & 1) != 0)
      {
        // In unsigned mode, -1 compares as 0xFFFFFFFF, so it ranks above every other value.
        uint a = left.ToUInt32();
        uint b = right.ToUInt32();
        if (a == b)
        {
          flags |= 64;
        }
        else if (a < b)
        {
          flags |= 8;
        }
      }
      else
      {
        int a = left.ToInt32();
        int b = right.ToInt32();
        if (a == b)
        {
          flags |= 64;
        }
        else if (a < b)
        {
          flags |= 8;
        }
      }
      return new ILRewriter.IntValue(flags);
    }
    public override Type GetValueType()
    {
      return typeof(int);
    }
    public override uint ToUInt32()
    {
      return (uint)intValue;
    }
  }

  private sealed partial class NativePointerValue : ILRewriter.ArrayElementBase
  {
    public override void SetRawValue(object value)
    {
      if (value == null)
      {
        // A null value throws here, before either write path is tried.
        throw new ArgumentException();
      }
      if (elementType.IsValueType)
      {
        // For value-type elements, the whole value is marshalled into the address. Passing false
        // skips freeing any previous contents.
        Marshal.StructureToPtr(value, address, false);
        return;
      }
      // This branch dispatches on the runtime type of the value, not on elementType. A type code
      // that is not listed throws.
      switch (Type.GetTypeCode(value.GetType()))
      {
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
          // Unsigned values are written through the signed writer of the same width. The bit
          // pattern is kept, so 0xFFFF is stored as -1.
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
          // Floating-point values are copied bit for bit through their byte form, not converted
          // numerically.
          Marshal.WriteInt32(address, BitConverter.ToInt32(BitConverter.GetBytes(Convert.ToSingle(value)), 0));
          return;
        case TypeCode.Double:
          Marshal.WriteInt64(address, BitConverter.ToInt64(BitConverter.GetBytes(Convert.ToDouble(value)), 0));
          return;
        default:
          throw new ArgumentException();
      }
    }
    public override uint ToUInt32()
    {
      return (uint)Marshal.ReadInt32(address);
    }
    public override int ToInt32()
    {
      return Marshal.ReadInt32(address);
    }
    public override byte ToByte()
    {
      return Marshal.ReadByte(address);
    }
    public override ILRewriter.StackValue Copy()
    {
      return new ILRewriter.NativePointerValue(address, elementType);
    }
    public override ushort ToUInt16()
    {
      return (ushort)Marshal.ReadInt16(address);
    }
    public override double ToDouble()
    {
      // Reinterprets the eight stored bytes as a double, mirroring the write path in SetRawValue.
      return BitConverter.ToDouble(BitConverter.GetBytes(Marshal.ReadInt64(address)), 0);
    }
    public override float ToSingle()
    {
      return BitConverter.ToSingle(BitConverter.GetBytes(Marshal.ReadInt32(address)), 0);
    }
    public override object GetRawValue()
    {
      if (elementType.IsValueType)
      {
        return Marshal.PtrToStructure(address, elementType);
      }
      // Non-value-type elements are decoded by elementType's type code. A code that is not listed
      // throws.
      switch (Type.GetTypeCode(elementType))
      {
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
          return BitConverter.ToSingle(BitConverter.GetBytes(Marshal.ReadInt32(address)), 0);
        case TypeCode.Double:
          return BitConverter.ToDouble(BitConverter.GetBytes(Marshal.ReadInt64(address)), 0);
        default:
          throw new ArgumentException();
      }
    }
    public override Type GetValueType()
    {
      // Reports System.Reflection.Pointer, not elementType, because the cell stands for an
      // address.
      return typeof(Pointer);
    }
    public override long ToInt64()
    {
      return Marshal.ReadInt64(address);
    }
    public override sbyte ToSByte()
    {
      return (sbyte)Marshal.ReadByte(address);
    }
    public NativePointerValue(IntPtr address, Type elementType)
    {
      // Copy rebuilds a cell from these two inherited fields, so the copy shares the same
      // unmanaged memory.
      this.address = address;
      this.elementType = elementType;
    }
  }
}
