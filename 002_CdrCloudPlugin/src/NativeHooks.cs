/*
 * Declares the signature of a native callback and a static field holding one instance of it.
 */
using System.Runtime.InteropServices;

public static class NativeHooks
{
    /// <summary>
    /// A delegate handed to native code must stay referenced, or the garbage collector may free it
    /// while native code still calls it.
    /// </summary>
    private static NativeCallback callback;

    /// <summary>
    /// Cdecl means the caller pops the arguments, matching native code that calls through this
    /// pointer.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void NativeCallback(int code, int[] values);
}
