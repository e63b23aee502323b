/// <summary>
/// Wraps keyed calls: each method makes a new DynamicInvoker, passes a fixed numeric key and casts
/// the returned object to uint or bool, so a null or mistyped result throws at the cast. Only
/// TransformUInt passes an argument. The static constructor makes one keyed call with no arguments,
/// and the runtime runs it before the first wrapper call.
/// </summary>
public static class NativeCalls
{
	public static uint TransformUInt(uint value)
	{
		return (uint)new DynamicInvoker().InvokeWithArguments(new object[]
		{
			value
		}, 5932408);
	}

	public static uint ReadUInt()
	{
		return (uint)new DynamicInvoker().InvokeWithArguments(null, 4312721);
	}

	public static bool ReadBool()
	{
		return (bool)new DynamicInvoker().InvokeWithArguments(null, 5933509);
	}

	public static uint ReadUIntA()
	{
		return (uint)new DynamicInvoker().InvokeWithArguments(null, 4314695);
	}

	public static uint ReadUIntB()
	{
		return (uint)new DynamicInvoker().InvokeWithArguments(null, 4319146);
	}

	public static uint ReadUIntC()
	{
		return (uint)new DynamicInvoker().InvokeWithArguments(null, 5933626);
	}

	public static uint ReadUIntD()
	{
		return (uint)new DynamicInvoker().InvokeWithArguments(null, 7514870);
	}

	public static uint ReadUIntE()
	{
		return (uint)new DynamicInvoker().InvokeWithArguments(null, 7519686);
	}

	public static uint ReadUIntF()
	{
		return (uint)new DynamicInvoker().InvokeWithArguments(null, 5927927);
	}

	public static bool ReadBoolB()
	{
		return (bool)new DynamicInvoker().InvokeWithArguments(null, 7511819);
	}

	static NativeCalls()
	{
		new DynamicInvoker().InvokeWithArguments(null, 4318328);
	}

	private static uint[] values;
}
