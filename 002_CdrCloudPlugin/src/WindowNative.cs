/*
 * Declares user32 calls that test a window handle and read its title.
 */
using System;
using System.Runtime.InteropServices;

internal class WindowNative
{
	private static readonly NLog.Logger logger;
	
	[DllImport("user32.dll", EntryPoint = "IsWindow")]
	private static extern bool IsWindow(IntPtr hWnd);

	[DllImport("user32.dll", EntryPoint = "IsWindowVisible")]
	private static extern bool IsWindowVisible(IntPtr hWnd);

	/// <summary>
	/// Copies at most maxCount minus one characters into the builder and returns the copied length,
	/// or zero on failure.
	/// </summary>
	[DllImport("user32.dll", EntryPoint = "GetWindowText", CharSet = CharSet.Auto)]
	private static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder text, int maxCount);
}
