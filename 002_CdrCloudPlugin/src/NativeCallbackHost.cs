/*
 * Declares a cdecl delegate type for native error callbacks, kept in a private static field.
 */
using System.Runtime.InteropServices;

public static class NativeCallbackHost
{
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private delegate void NativeCallbackDelegate(int dwErrorCode, int[] lpMessageBuffer);
	private static NativeCallbackDelegate InternalReportError;
}
