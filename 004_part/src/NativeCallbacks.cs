/// <summary>
/// Declares a Cdecl delegate type that takes a count and an int array, and keeps one instance of it
/// in a static field.
/// </summary>
public static class NativeCallbacks
{
    private static NativeIntArrayAction callback;

    [System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
    private delegate void NativeIntArrayAction(int count, int[] values);
}
