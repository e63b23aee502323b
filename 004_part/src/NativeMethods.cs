/*
 * Keeps a static Cdecl callback that takes a handle and an int array.
 */
using System.Runtime.InteropServices;

public static class NativeMethods
{
    private static NativeMethods.NativeCallback _callback;

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void NativeCallback(int handle, int[] values);
}
