using System.Runtime.InteropServices;

public static class NativeCallbacks
{
    /// <summary>
    /// This must stay referenced while native code holds the pointer, or it gets collected.
    /// </summary>
    private static DataCallback callback;

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void DataCallback(int count, int[] values);
}
