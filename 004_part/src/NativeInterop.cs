/*
 * Declares call signatures and plain data holders with no method bodies. Most members are delegate
 * types whose parameters are plain object; others are typed to WPF, System.Drawing, UI Automation,
 * file-system access control, dispatcher and Json.NET values. The data holders connect only
 * through their field types: NameIndexStore and MappingStore each hold a BitArrayStore, which
 * keeps its bits in an array of 32-bit words. Two enums name license validation and activation
 * outcomes. IdGenerator carries shift and mask constants that describe bit fields of a 64-bit
 * value. Since nothing here has a body, these types impose no order of calls.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Runtime.InteropServices;

/// <summary>
/// Holds only a native callback signature and a static slot for one instance of it.
/// </summary>
public static class NativeInterop
{
    /// <summary>
    /// A static field keeps the delegate instance reachable for as long as the type is loaded. That
    /// matters if a function pointer made from it is handed to native code, because a collected
    /// delegate would leave that pointer dangling.
    /// </summary>
    private static NativeIntArrayAction intArrayCallback;
    /// <summary>
    /// Cdecl makes the caller pop the arguments after the call. The int[] argument marshals as a
    /// pointer to its first element and carries no length of its own.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void NativeIntArrayAction(int p0, int[] p1);
}

internal delegate System.Windows.Rect RectProvider();

internal delegate string StringConcatenator(string p0, string p1);

/// <summary>
/// A ref struct as the first parameter is the shape an open delegate to an instance method on a
/// struct takes, with the struct passed by reference as this. The same shape appears in
/// RectangleMeasurer, GuidStringFormatter and TimeSpanReader.
/// </summary>
internal delegate string DateStringFormatter(ref System.DateTime p0, string p1);

internal delegate bool IntPtrPredicate(IntPtr p0, IntPtr p1);

internal delegate string ObjectIntStringFunc(object p0, int p1);

internal delegate int RectangleMeasurer(ref System.Drawing.Rectangle p0);

internal delegate WindowState WindowStateGetter(object p0);

internal delegate int ObjectIntCounter(object p0);

internal delegate void ObjectPairCallback(object p0, object p1);

internal delegate int DependencyIntGetter(DependencyObject p0);

internal delegate object ObjectGenerator();

internal delegate void ObjectStringHandler(object p0, string p1);

internal delegate void ObjectPairInvoker(object p0, object p1);

internal delegate bool? ObjectNullableBoolReader(object p0);

internal delegate bool AutomationElementComparer(System.Windows.Automation.AutomationElement p0, System.Windows.Automation.AutomationElement p1);

internal delegate string StringJoiner(string p0, IEnumerable<string> p1);

/// <summary>
/// The word array is readonly, which fixes only the array reference; its elements stay writable.
/// </summary>
public class BitArrayStore
{
    private readonly uint[] words;
    /// <summary>
    /// Explicit layout puts Low over bytes 0–3 of Whole and High over bytes 4–7. On a little-endian
    /// machine Low is therefore the lower 32 bits: Whole = 0x0000000100000002 reads as Low = 2 and
    /// High = 1, and writing either half changes Whole in place.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    private struct ValueUnion
    {
        [FieldOffset(0)] public ulong Whole;
        [FieldOffset(0)] public uint Low;
        [FieldOffset(4)] public uint High;
    }
}

internal delegate int UIElementIntGetter(UIElement p0);

internal delegate void ObjectBoolAction(object p0, bool p1);

internal delegate void ObjectPairEventHandler(object p0, object p1);

internal delegate object ObjectNamedFactory(object p0, string p1);

internal delegate object ObjectInstanceMapper(object p0);

/// <summary>
/// The parameter list lines up with the FileSystemAccessRule constructor that takes an identity
/// name, rights, inheritance, propagation and allow/deny type. The result is typed only as object.
/// </summary>
internal delegate object FileAccessRuleFactory(string p0, System.Security.AccessControl.FileSystemRights p1, System.Security.AccessControl.InheritanceFlags p2, System.Security.AccessControl.PropagationFlags p3, System.Security.AccessControl.AccessControlType p4);

internal delegate object ObjectHolderFactory();

internal delegate object BitmapSourceConverter(BitmapSource p0);

internal delegate string ObjectStringGetter(object p0);

internal delegate int ObjectIntGetter(object p0);

internal delegate void ObjectPairSetter(object p0, object p1);

internal delegate void ObjectConsumer(object p0);

internal delegate bool ObjectStringComparer(object p0, string p1, System.StringComparison p2);

internal delegate void ObjectPairUpdater(object p0, object p1);

internal delegate int IntMapper(int p0);

internal delegate bool? ObjectNullableBoolGetter(object p0);

internal delegate object ObjectResolver(object p0);

internal delegate int ObjectCounter(object p0);

internal delegate bool TypePairComparer(Type p0, Type p1);

internal delegate void ObjectStringSetter(object p0, string p1);

internal delegate string StringTransformer(string p0);

internal delegate string ObjectStringReader(object p0);

internal delegate string ObjectStringNamer(object p0);

internal delegate System.Drawing.Point PointProvider();

internal delegate object ObjectInitializer();

internal delegate void ObjectTripleAction(object p0, object p1, object p2);

internal delegate void ObjectPairDisposer(object p0, object p1);

internal delegate void ObjectFinalizer(object p0);

internal delegate object ObjectIntPtrFactory(object p0, IntPtr p1);

internal delegate void ObjectStringEmitter(object p0, string p1);

internal delegate void ObjectPairRemover(object p0, object p1);

internal class LongStringRecord
{
    private long id;
    private string text;
}

internal delegate bool ObjectStringPredicate(object p0, string p1);

internal delegate void ObjectPairAttacher(object p0, object p1);

/// <summary>
/// Each nonzero member is a distinct power of two, so outcomes can be combined with | and tested
/// with &amp;. For example, DateExpired | BadHwid = 8 | 32 = 40, and 40 &amp; BadHwid is nonzero.
/// Success is 0, so it only means no flag is set.
/// </summary>
public enum ValidationFlags : int
{
    Blacklisted = 4,
    Success = 0,
    Invalid = 2,
    RunningTimeOver = 16,
    Corrupted = 1,
    DateExpired = 8,
    MaxBuildExpired = 64,
    BadHwid = 32,
}

internal delegate string ObjectStringExtractor(object p0);

internal delegate int ObjectIntReader(object p0);

internal delegate bool StringLongRefChecker(string p0, ref long p1);

internal delegate void ObjectPairEmitter(object p0, object p1);

internal delegate string StringProducer();

internal delegate void ObjectTripleHandler(object p0, object p1, object p2);

internal delegate object ObjectWrapper(object p0);

internal delegate string StringNormalizer(string p0);

internal delegate string ObjectStringConverter(object p0);

internal delegate void ObjectPairRelay(object p0, object p1);

internal delegate int UIElementMeasurer(UIElement p0);

internal delegate object ObjectBinaryFunc(object p0, object p1);

internal delegate object ObjectNamedProvider(object p0, string p1);

internal delegate object ObjectSingletonGetter();

internal delegate string ObjectNameGetter(object p0);

internal delegate object ObjectHandleGetter();

internal delegate void NullValueHandlingSetter(object p0, Newtonsoft.Json.NullValueHandling p1);

internal delegate object ObjectAllocator();

internal delegate void ObjectDoubleSetter(object p0, double p1);

/// <summary>
/// Parameters follow the Uri(string, UriKind) constructor.
/// </summary>
internal delegate object UriFactory(string p0, UriKind p1);

internal delegate void ObjectPairLinker(object p0, object p1);

internal delegate void ObjectNullableBoolSetter(object p0, bool? p1);

internal delegate object ObjectCacheGetter();

internal delegate void DependencyObjectPairAction(DependencyObject p0, DependencyObject p1);

/// <summary>
/// The four doubles follow Thickness's constructor order: left, top, right, bottom.
/// </summary>
internal delegate System.Windows.Thickness ThicknessFactory(double p0, double p1, double p2, double p3);

internal delegate object ObjectPairFunc(object p0, object p1);

internal delegate void ObjectBoolSetter(object p0, bool p1);

internal delegate System.Drawing.Rectangle RectangleProvider();

internal delegate System.DateTime DateTimeProvider();

internal delegate object ObjectOrdinalMapper(object p0);

internal delegate object StringPairFactory(string p0, string p1);

internal delegate void ObjectUriHandler(object p0, Uri p1);

internal delegate void ObjectPairObserver(object p0, object p1);

internal delegate void ObjectShutdown(object p0);

internal delegate object ObjectRetriever();

internal delegate object ObjectForwarder(object p0);

internal delegate int StringIntParser(string p0);

/// <summary>
/// The fields hold a worker id, a datacenter id, a running sequence, the last timestamp and the
/// last id, next to a lock object and layout constants.
/// </summary>
internal class IdGenerator
{
    /// <summary>
    /// A base in milliseconds for the timestamp field. The bits left above TimestampShift number 64
    /// − 22 = 42, which can hold up to 2^42 − 1 milliseconds counted from whatever base is
    /// subtracted.
    /// </summary>
    private const long Epoch = 1546272000000L;
    private const int WorkerIdBits = 5;
    private const int DatacenterIdBits = 5;
    private const int SequenceBits = 12;
    /// <summary>
    /// 31 = 2^5 − 1, the largest value 5 bits can hold; the same limit applies to MaxDatacenterId.
    /// </summary>
    private const long MaxWorkerId = 31L;
    private const long MaxDatacenterId = 31L;
    /// <summary>
    /// The widths and shifts agree. The sequence takes bits 0–11, the worker id bits 12–16 and the
    /// datacenter id bits 17–21. Each shift is the sum of the widths below it: 12, then 12 + 5 =
    /// 17, then 17 + 5 = 22.
    /// </summary>
    private const int WorkerIdShift = 12;
    private const int DatacenterIdShift = 17;
    private const int TimestampShift = 22;
    /// <summary>
    /// 4095 = 2^12 − 1, so masking keeps the low 12 bits. For example, 4096 &amp; 4095 = 0, which
    /// is where a 12-bit sequence wraps.
    /// </summary>
    private const long SequenceMask = 4095L;
    private long workerId;
    private long datacenterId;
    private long sequence;
    private long lastTimestamp;
    /// <summary>
    /// Readonly, so any lock taken on it always uses the same object; swapping it would let two
    /// threads hold different locks at once.
    /// </summary>
    private readonly object syncRoot;
    private long lastId;
}

internal delegate object DispatcherInvoker(object p0, System.Windows.Threading.DispatcherPriority p1, object p2, object p3);

internal delegate bool ObjectStringChecker(object p0, string p1);

internal delegate void ObjectWindowStateSetter(object p0, WindowState p1);

internal delegate bool ObjectBoolGetter(object p0);

internal delegate System.Windows.Duration TimeSpanToDurationFunc(System.TimeSpan p0);

internal delegate int ObjectStringIntFunc(object p0, string p1);

internal delegate object ObjectRootProvider();

internal delegate object IntToObjectFactory(int p0);

internal delegate void SizeToContentSetter(object p0, SizeToContent p1);

internal delegate object ObjectStringLookup(object p0, string p1);

internal delegate void StretchDirectionSetter(object p0, System.Windows.Controls.StretchDirection p1);

internal delegate string ObjectDescriptionGetter(object p0);

internal delegate void ObjectStringAssigner(object p0, string p1);

internal delegate void ObjectStringAppender(object p0, string p1);

internal delegate object ObjectSplitter(object p0, object p1, System.StringSplitOptions p2);

internal delegate object ObjectMemberFinder(object p0, string p1, System.Reflection.BindingFlags p2);

internal delegate bool ObjectBoolPredicate(object p0);

internal delegate string ObjectStringProvider(object p0);

internal delegate void ObjectPairSubscriber(object p0, object p1);

internal delegate object ObjectPoolGetter();

internal delegate void ObjectDoubleHandler(object p0, double p1);

internal delegate void ObjectCloser(object p0);

internal delegate object ObjectStateGetter();

internal delegate string ObjectStringResolver(object p0);

internal delegate void ObjectPairCopier(object p0, object p1);

internal delegate string ObjectStringFormatter(object p0);

internal delegate void ObjectStringLogger(object p0, string p1);

internal delegate object ObjectResultGetter();

internal delegate void ObjectVisibilitySetter(object p0, System.Windows.Visibility p1);

internal delegate void ObjectStretchSetter(object p0, System.Windows.Media.Stretch p1);

/// <summary>
/// Pairs a name-to-index dictionary with a bit store.
/// </summary>
public class NameIndexStore
{
    /// <summary>
    /// Each name can be a key only once, but nothing in the type stops two names from mapping to
    /// the same index.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, uint> indexByName;
    private BitArrayStore bits;
}

internal delegate void ObjectDeallocator(object p0);

internal delegate object ObjectDecorator(object p0);

internal delegate string ObjectStringCaster(object p0);

internal delegate void ObjectIntPtrAction(object p0, IntPtr p1);

internal delegate bool StringIntRefChecker(string p0, ref int p1);

internal delegate void IntAction(int p0);

internal delegate bool ObjectStringVerifier(object p0, string p1);

internal delegate void ObjectCleanup(object p0);

internal delegate object ObjectAdapter(object p0);

internal delegate bool ObjectTruthTester(object p0);

internal delegate void ObjectBoolRefAction(object p0, ref bool p1);

internal delegate void ObjectPairRegistrar(object p0, object p1);

internal delegate bool ObjectStringMatcher(object p0, string p1);

internal delegate object StringObjectCreator(string p0);

internal delegate object ObjectSeedGetter();

internal delegate string StringGetter();

internal delegate string LongRefStringFunc(ref long p0);

internal delegate void ObjectDoubleNotifier(object p0, double p1);

internal delegate int IntGetter();

internal delegate object ObjectItemMapper(object p0);

internal delegate bool ObjectFlagPredicate(object p0);

internal delegate object ObjectSelector(object p0);

internal delegate void ObjectRectAction(object p0, object p1, object p2, System.Windows.Rect p3);

internal delegate object ObjectRecordMapper(object p0);

internal delegate System.DateTime? ObjectNullableDateGetter(object p0);

internal delegate System.Windows.Media.Color ObjectColorGetter(object p0);

internal delegate object ObjectIntPtrFunc(object p0, IntPtr p1);

/// <summary>
/// Pairs a fixed capacity with a growable list of uint values. Because capacity is readonly, it
/// cannot change after construction while the list can.
/// </summary>
public class IndexedBuffer
{
    private readonly int capacity;
    private readonly System.Collections.Generic.List<uint> items;
    /// <summary>
    /// Four states numbered 0 to 3 without gaps. Declaration order differs from numeric order,
    /// which has no effect because each value is given explicitly.
    /// </summary>
    private enum StateKind : int
    {
        Three = 3,
        Two = 2,
        Zero = 0,
        One = 1,
    }
}

internal delegate string StringCombiner(string p0, string p1, string p2, string p3);

internal delegate void ObjectPairListener(object p0, object p1);

internal delegate object ObjectLifter(object p0);

internal delegate object DependencyIntFactory(DependencyObject p0, int p1);

internal delegate object ObjectPromise();

internal delegate void StringBytesWriter(string p0, byte[] p1);

internal delegate System.DateTimeOffset DateTimeOffsetProvider();

internal delegate void ObjectThicknessSetter(object p0, System.Windows.Thickness p1);

internal delegate bool ObjectValidator(object p0);

internal delegate object ObjectExtractor(object p0);

internal delegate System.DateTime? ObjectDateRetriever(object p0);

internal delegate object RuntimeHandleFactory(RuntimeTypeHandle p0);

/// <summary>
/// Takes two DateTime values and returns a TimeSpan, the same shape as DateTime subtraction (p0 −
/// p1).
/// </summary>
internal delegate System.TimeSpan DateTimeDifferenceFunc(System.DateTime p0, System.DateTime p1);

/// <summary>
/// Parameters follow Array.Copy(source, sourceIndex, destination, destinationIndex, length).
/// </summary>
internal delegate void ArrayCopier(System.Array p0, int p1, System.Array p2, int p3, int p4);

internal delegate int ObjectComparer(object p0, object p1);

internal delegate void ObjectPairAdder(object p0, object p1);

internal delegate string ObjectStringDescriber(object p0);

internal delegate object ObjectStringLocator(object p0, string p1);

internal delegate object ObjectPairFactory(object p0, object p1);

internal delegate object ObjectLinker(object p0);

internal delegate object ObjectCopier(object p0);

internal delegate object ObjectReader(object p0);

internal delegate object ObjectFactory();

internal delegate System.Windows.Media.PixelFormat PixelFormatProvider();

internal delegate void ObjectStringRegistrar(object p0, string p1);

internal delegate void ObjectPairRouter(object p0, object p1);

internal delegate string ObjectStringSummarizer(object p0);

internal delegate void ObjectActivator(object p0);

internal delegate object ObjectSlotGetter();

internal delegate object ObjectHolderGetter();

internal delegate object ObjectEnvelope(object p0);

internal delegate object ObjectHandleProvider();

internal delegate int IntProvider();

internal delegate object ObjectStarter(object p0);

internal delegate object ObjectAccessor();

internal delegate object ObjectIntPtrMapper(object p0, IntPtr p1);

internal delegate void ObjectDisposalAction(object p0);

/// <summary>
/// Parameters follow Directory.SetAccessControl(path, security).
/// </summary>
internal delegate void DirectorySecurityApplier(string p0, System.Security.AccessControl.DirectorySecurity p1);

internal delegate double StringDoubleParser(string p0);

internal delegate void ObjectPairIntegrator(object p0, object p1);

internal delegate object ObjectDecoder(object p0);

internal delegate void ObjectPairSignaler(object p0, object p1);

internal delegate void ObjectFlusher(object p0);

internal delegate object ObjectResourceGetter(object p0);

internal delegate object ObjectSnapshotGetter();

internal delegate object StringObjectResolver(string p0);

/// <summary>
/// Three text fields sit between an id and a timestamp, both longs, plus one extra string.
/// </summary>
internal class LicenseRecord
{
    private long id;
    private string name;
    private string value;
    private string description;
    private long timestamp;
    private string extra;
}

internal delegate void ObjectPairRaiser(object p0, object p1);

internal delegate object ObjectBatchGetter();

internal delegate string GuidStringFormatter(ref System.Guid p0, string p1);

internal delegate object ObjectFieldGetter(object p0);

/// <summary>
/// Ok is 0 and the other outcomes run 1 through 9 consecutively, so they are not bit flags.
/// Combining them with | mixes meanings: BadReply | NoConnection = 2 | 1 = 3, which reads as
/// Banned.
/// </summary>
public enum ActivationStatus : int
{
    NoConnection = 1,
    AlreadyUsed = 6,
    Expired = 8,
    SerialUnknown = 7,
    NotAvailable = 9,
    BadCode = 5,
    Ok = 0,
    BadReply = 2,
    Corrupted = 4,
    Banned = 3,
}

internal delegate int ObjectRankFunc(object p0);

internal delegate double TimeSpanReader(ref System.TimeSpan p0);

internal delegate void ObjectPairFinalizer(object p0, object p1);

public class MappingStore
{
    private readonly System.Collections.Generic.Dictionary<uint, uint> map;
    /// <summary>
    /// Stored apart from map.Count, so it stays fixed after construction. The readonly dictionary
    /// reference still allows entries to be added or removed, so the two counts can drift apart.
    /// </summary>
    private readonly uint count;
    private readonly BitArrayStore bits;
}

internal delegate string ObjectRangeFormatter(object p0, int p1, int p2);

internal delegate object ObjectMapperFunc(object p0);
