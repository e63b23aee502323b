/*
 * Declares the shared enums, static state holders and fixed byte layouts that the add-in's other
 * code works with, along with three user32 imports that query windows by handle. Almost every type
 * carries only fields. WorkerState and ActivationResult supply numeric codes. AppState keeps one
 * process-wide set of session and status values. The NativeStructs types fix exact byte offsets,
 * and WindowNative reads window titles and visibility.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using NLog;
/// <summary>
/// Values are listed out of numeric order: Idle 0, Initializing 1, Starting 2, Running 3, Stopping
/// 4, Paused 5, Stopped 6. Any numeric comparison or sort follows these numbers, not the listing,
/// and the uint base needs an explicit cast to int.
/// </summary>
public enum WorkerState : uint
{
    Idle = 0u,
    Stopped = 6u,
    Paused = 5u,
    Running = 3u,
    Stopping = 4u,
    Starting = 2u,
    Initializing = 1u
}
/// <summary>
/// Copying this struct copies the words reference, so the copies share one array. default(BitSet)
/// has length 0 and a null words array.
/// </summary>
[Serializable]
internal struct BitSet
{
    private readonly int length;
    private readonly uint[] words;
    private static readonly BitSet empty;
    private static readonly BitSet shared1;
    private static readonly BitSet shared2;
    private static readonly BitSet shared3;
}
/// <summary>
/// All members are static, so one session, status text and flag pair exist per AppDomain, and every
/// caller sees the same values.
/// </summary>
internal static class AppState
{
    /// <summary>
    /// Pairs a string value with a timestamp.
    /// </summary>
    private class SessionInfo
    {
        private DateTime timestamp;
        private string value;
    }
    private static readonly Logger logger;
    private static readonly object syncRoot;
    /// <summary>
    /// As a multicast delegate it can hold several handlers, and each receives the same bool.
    /// </summary>
    private static Action<bool> stateChanged;
    private static SessionInfo session;
    private static string statusText;
    private static bool isActive;
    private static bool isChecked;
}
/// <summary>
/// Ok is 0, so default(ActivationResult) and any unassigned field read as Ok. Casting a number
/// outside 0 to 9 yields an unnamed value, which ToString prints as digits.
/// </summary>
public enum ActivationResult
{
    SerialUnknown = 7,
    BadReply = 2,
    NotAvailable = 9,
    BadCode = 5,
    Corrupted = 4,
    Banned = 3,
    AlreadyUsed = 6,
    Ok = 0,
    NoConnection = 1,
    Expired = 8
}
/// <summary>
/// A WPF element can have only one logical parent, so these instances cannot sit in two containers
/// at once.
/// </summary>
internal class FontItemPanel
{
    private WrapPanel wrapPanel;
    private StackPanel headerPanel;
    private ListBoxItem listItem;
    private StackPanel contentPanel;
}
internal class TraceLogHolder
{
    private static readonly Logger logger;
}
internal class AppPaths
{
    /// <summary>
    /// Public, static and writable, so any code can replace it and every reader sees the change.
    /// </summary>
    public static string RootDirectory;
}
internal static partial class NativeStructs
{
    /// <summary>
    /// Pack = 1 removes padding, so the size is the plain sum of 2+2+4+4+4+2+2, which is 20 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RecordHeader
    {
        public ushort Type;
        public ushort Version;
        public uint Length;
        public uint Checksum;
        public uint Offset;
        public ushort Width;
        public ushort Height;
    }
    /// <summary>
    /// Thirty ushorts plus one uint with Pack = 1 give 30×2+4 = 64 bytes, and Word31 starts at
    /// offset 60.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct GlyphTable
    {
        public ushort Word01;
        public ushort Word02;
        public ushort Word03;
        public ushort Word04;
        public ushort Word05;
        public ushort Word06;
        public ushort Word07;
        public ushort Word08;
        public ushort Word09;
        public ushort Word10;
        public ushort Word11;
        public ushort Word12;
        public ushort Word13;
        public ushort Word14;
        public ushort Word15;
        public ushort Word16;
        public ushort Word17;
        public ushort Word18;
        public ushort Word19;
        public ushort Word20;
        public ushort Word21;
        public ushort Word22;
        public ushort Word23;
        public ushort Word24;
        public ushort Word25;
        public ushort Word26;
        public ushort Word27;
        public ushort Word28;
        public ushort Word29;
        public ushort Word30;
        public uint Word31;
    }
    /// <summary>
    /// 8 bytes in all: Numerator at offset 0 and Denominator at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RationalValue
    {
        public uint Numerator;
        public uint Denominator;
    }
    /// <summary>
    /// Without a StructLayout attribute, default sequential layout with natural alignment applies.
    /// The long sits at 0, the six uints end at 32, the two ushorts at 36 and Field09 at 40, giving
    /// 40 bytes with no padding.
    /// </summary>
    public struct TimedRecord
    {
        public long Timestamp;
        public uint Field01;
        public uint Field02;
        public uint Field03;
        public uint Field04;
        public uint Field05;
        public uint Field06;
        public ushort Field07;
        public ushort Field08;
        public uint Field09;
    }
    /// <summary>
    /// Under default sequential layout, 4+4+2+2 bytes put Extent05 on a 4-byte boundary at 12, and
    /// seven uints bring the total to 40 bytes.
    /// </summary>
    public struct ExtentInfo
    {
        public uint Extent01;
        public uint Extent02;
        public ushort Extent03;
        public ushort Extent04;
        public uint Extent05;
        public uint Extent06;
        public uint Extent07;
        public uint Extent08;
        public uint Extent09;
        public uint Extent10;
        public uint Extent11;
    }
    /// <summary>
    /// The Pack = 1 sizes are 4 for Slot01 to Slot03, 36 for Slot04 to Slot12, 12 for Slot13 to
    /// Slot18, 16 for Slot19 to Slot22, 4 for Slot23 and Slot24, and 24 for Slot25 to Slot30.
    /// Slot31 therefore starts at 96, and sixteen 8-byte RationalValue fields bring the total to
    /// 224 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExtendedTable
    {
        public ushort Slot01;
        public byte Slot02;
        public byte Slot03;
        public uint Slot04;
        public uint Slot05;
        public uint Slot06;
        public uint Slot07;
        public uint Slot08;
        public uint Slot09;
        public uint Slot10;
        public uint Slot11;
        public uint Slot12;
        public ushort Slot13;
        public ushort Slot14;
        public ushort Slot15;
        public ushort Slot16;
        public ushort Slot17;
        public ushort Slot18;
        public uint Slot19;
        public uint Slot20;
        public uint Slot21;
        public uint Slot22;
        public ushort Slot23;
        public ushort Slot24;
        public uint Slot25;
        public uint Slot26;
        public uint Slot27;
        public uint Slot28;
        public uint Slot29;
        public uint Slot30;
        public RationalValue Slot31;
        public RationalValue Slot32;
        public RationalValue Slot33;
        public RationalValue Slot34;
        public RationalValue Slot35;
        public RationalValue Slot36;
        public RationalValue Slot37;
        public RationalValue Slot38;
        public RationalValue Slot39;
        public RationalValue Slot40;
        public RationalValue Slot41;
        public RationalValue Slot42;
        public RationalValue Slot43;
        public RationalValue Slot44;
        public RationalValue Slot45;
        public RationalValue Slot46;
    }
    /// <summary>
    /// Pack = 1 adds no padding: Part09 starts at 24, Part24 at 72 and Vector01 at 112. The sixteen
    /// RationalValue fields bring the total to 240 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExtendedBuffer
    {
        public ushort Part01;
        public byte Part02;
        public byte Part03;
        public uint Part04;
        public uint Part05;
        public uint Part06;
        public uint Part07;
        public uint Part08;
        public ulong Part09;
        public uint Part10;
        public uint Part11;
        public ushort Part12;
        public ushort Part13;
        public ushort Part14;
        public ushort Part15;
        public ushort Part16;
        public ushort Part17;
        public uint Part18;
        public uint Part19;
        public uint Part20;
        public uint Part21;
        public ushort Part22;
        public ushort Part23;
        public ulong Part24;
        public ulong Part25;
        public ulong Part26;
        public ulong Part27;
        public uint Part28;
        public uint Part29;
        public RationalValue Vector01;
        public RationalValue Vector02;
        public RationalValue Vector03;
        public RationalValue Vector04;
        public RationalValue Vector05;
        public RationalValue Vector06;
        public RationalValue Vector07;
        public RationalValue Vector08;
        public RationalValue Vector09;
        public RationalValue Vector10;
        public RationalValue Vector11;
        public RationalValue Vector12;
        public RationalValue Vector13;
        public RationalValue Vector14;
        public RationalValue Vector15;
        public RationalValue Vector16;
    }
    /// <summary>
    /// Count fills bytes 0 to 3, and the 20-byte RecordHeader follows at offset 4, for 24 bytes in
    /// all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct WrappedHeader
    {
        public uint Count;
        public RecordHeader Header;
    }
}
/// <summary>
/// A window can be destroyed between calls, so IsWindow describes the handle only at the moment of
/// the call.
/// </summary>
internal class WindowNative
{
    private static readonly Logger logger;
    /// <summary>
    /// CharSet.Auto binds to GetWindowTextW on Windows. maxCount includes the terminating null, so
    /// the StringBuilder needs at least that capacity. The return value is the copied length
    /// without the null, and 0 for an empty title or a failure.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount);
    [DllImport("user32.dll")]
    private static extern bool IsWindow(IntPtr hWnd);
    /// <summary>
    /// Checks the WS_VISIBLE style of the window and its parents, so a window covered by others
    /// still counts as visible.
    /// </summary>
    [DllImport("user32.dll")]
    private static extern bool IsWindowVisible(IntPtr hWnd);
}
/// <summary>
/// Dictionary keys are unique, so each uint key maps to one uint. The readonly modifier fixes the
/// references, not the contents.
/// </summary>
public class LookupTable
{
    private readonly BitBuffer buffer;
    private readonly uint offset;
    private readonly Dictionary<uint, uint> map;
}
/// <summary>
/// Holds its own static NLog logger, separate from the one in TraceLogHolder.
/// </summary>
internal class ErrorLogHolder
{
    private static readonly Logger logger;
}
