/*
 * Declares a cdecl delegate type that takes a code and an integer array, and keeps one instance of
 * it in a static field.
 */
using System.Runtime.InteropServices;

public static class NativeBridge
{
    private static NativeBridge.NativeCallback callback;

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void NativeCallback(int code, int[] values);
}
