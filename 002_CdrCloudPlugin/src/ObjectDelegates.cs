/*
 * Declares internal delegate types that fix callback signatures over object, string, WPF, drawing,
 * security and timing types, plus a public license status enum and three field-only classes. No
 * member here has a body, so these types hold shapes and state slots but perform no work
 * themselves. LicenseClient groups private fields for a state code, a timestamp, a block size, a
 * buffer, a validation result, a lock object, a sequence counter and key bytes. It nests a
 * connection type with host and token strings and a subclass that adds a certificate thumbprint.
 */
using System;
using System.Drawing;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

#pragma warning disable

internal delegate object ObjectProvider();
internal delegate void ObjectStringAction(object o, string s);
internal delegate string ObjectToStringConverter(object o);

/// <summary>
/// Ok is listed last but has value 0, so default(LicenseStatus), an unassigned field of this type,
/// or a cast from 0 all read as Ok. Each failure reason has its own value from 1 to 9, so a raw int
/// can be cast back without collision.
/// </summary>
public enum LicenseStatus
{
    NoConnection = 1,
    BadReply = 2,
    Banned = 3,
    Corrupted = 4,
    BadCode = 5,
    AlreadyUsed = 6,
    SerialUnknown = 7,
    Expired = 8,
    NotAvailable = 9,
    Ok = 0
}

internal delegate void ObjectPairAction(object o, object p);
/// <summary>
/// Thickness is a struct, so the target receives its own copy and changes to it do not reach the
/// caller.
/// </summary>
internal delegate void ThicknessAction2(object o, System.Windows.Thickness t);
internal delegate void ObjectPairNotifier(object o, object p);
internal delegate object ObjectMapper(object o);
internal delegate void ObjectAction(object o);
internal delegate void ObjectPairHandler(object o, object p);
internal delegate object ObjectIntPtrFunc(object o, IntPtr p);
internal delegate void ObjectStringObjectAction(object o, string s, object q);
internal delegate object ObjectStringObjectFunc2(object o, string s, object q);
/// <summary>
/// The parameter order matches the FileSystemAccessRule constructor that takes an identity string,
/// rights, inheritance flags, propagation flags and an allow or deny type, though the result is
/// typed only as object.
/// </summary>
internal delegate object FileAccessRuleFactory(string name, System.Security.AccessControl.FileSystemRights rights, System.Security.AccessControl.InheritanceFlags inherit, System.Security.AccessControl.PropagationFlags prop, System.Security.AccessControl.AccessControlType acc);
internal delegate bool? NullableBoolPredicate(object o);
internal delegate string ObjectNameResolver(object o);
internal delegate object ObjectFilter(object o);
internal delegate object ObjectTransform(object o);
internal delegate object ObjectStringLookup(object o, string s);
internal delegate string StringSupplier();
internal delegate object ObjectConverter(object o);
internal delegate void StringPairAction(string p, string q);
internal delegate object ObjectResolver(object o);
internal delegate void StringAction(string s);
internal delegate void StringFlagAction(string s, bool b);
internal delegate string ObjectFormatter(object o);
internal delegate void ObjectPairCallback(object o, object p);
internal delegate System.Runtime.CompilerServices.AsyncVoidMethodBuilder AsyncVoidBuilderFactory();
internal delegate object ObjectGenerator();
internal delegate string StringGenerator2();
internal delegate void ObjectStringNotifier(object o, string s);
/// <summary>
/// The ref parameter passes the caller's TimeSpan without a copy, and the target may overwrite the
/// caller's variable.
/// </summary>
internal delegate double TimeSpanMeasure(ref System.TimeSpan ts);
internal delegate object StringObjectFactory(string s);
internal delegate object ObjectSupplier();
internal delegate string StringProvider();
internal delegate double ObjectMeasure(object o);
internal delegate object ObjectCreator();
internal delegate void ObjectDoubleAction(object o, double d);
internal delegate void ObjectPairSink(object o, object p);
internal delegate void TextWrappingAction(object o, System.Windows.TextWrapping wrapping);
/// <summary>
/// As with the other ref delegates, the DateTimeOffset is shared with the caller rather than
/// copied.
/// </summary>
internal delegate long DateTimeOffsetMeasure(ref System.DateTimeOffset dto);
internal delegate string ObjectIndexFormatter(object o, int index);
internal delegate void ObjectDisposer(object o);

public class LicenseClient
{
    private int _state;
    private long _timestamp;
    /// <summary>
    /// Being readonly, the block size can only be set in a field initializer or a constructor and
    /// stays fixed for the instance.
    /// </summary>
    private readonly int _blockSize;
    private byte[] _buffer;
    private ValidationResult _validationResult;
    /// <summary>
    /// A readonly lock object cannot be swapped after construction, so every lock on it within one
    /// instance uses the same monitor.
    /// </summary>
    private readonly object _syncRoot;
    /// <summary>
    /// As a uint, the counter wraps from 4294967295 to 0 when incremented in an unchecked context
    /// and throws OverflowException in a checked one.
    /// </summary>
    private uint _sequence;
    /// <summary>
    /// Readonly fixes the array reference only; its bytes can still be changed in place.
    /// </summary>
    private readonly byte[] _keyData;

    public class ServerConnection
    {
        private string _host;
        private string _token;
    }

    /// <summary>
    /// The base class fields are private, so code inside this subclass cannot read _host or _token
    /// directly.
    /// </summary>
    public class SecureServerConnection : ServerConnection
    {
        private string _certificateThumbprint;
    }
}

internal delegate void ObjectStringSink(object o, string s);
internal delegate string ObjectTextFormatter(object o);
internal delegate object ObjectWrapper(object o);
internal delegate object ObjectBuilder();
internal delegate System.TimeSpan TimeSpanFactory2(int a, int b, int c, int d);
internal delegate string ObjectLabelResolver(object o);
internal delegate object ObjectInitializer();
internal delegate bool ObjectPairComparer(object o, object p);
/// <summary>
/// The format string and the ref DateTime are passed separately, and the ref allows the target to
/// read the caller's value without a copy.
/// </summary>
internal delegate string DateTimeFormatter(ref System.DateTime dt, string format);
internal delegate object StringKeyLoader(string s);
internal delegate object RectConverter(System.Windows.Rect r);
internal delegate object ObjectSeedProvider();
internal delegate object ObjectHolderProvider();
internal delegate void TimeSpanAction(object o, System.TimeSpan ts);
internal delegate object StringRecordFactory(string s);
internal delegate void ObjectQuadAction(object o, object p, string s, object q);
internal delegate void ObjectPairForwarder(object o, object p);
internal delegate void ObjectPairRelay(object o, object p);
internal delegate object ObjectLoader();
internal delegate int ObjectHashFunc(object o);
/// <summary>
/// The parameter order matches the Thickness constructor that takes left, top, right and bottom.
/// </summary>
internal delegate System.Windows.Thickness ThicknessFactory(double left, double top, double right, double bottom);
internal delegate object ObjectFetcher();
internal delegate string LongFormatter(long value);
internal delegate void GraphicsUnitAction(object o, System.Drawing.GraphicsUnit unit);
internal delegate void ThicknessNotifier(object o, System.Windows.Thickness t);
internal delegate object ObjectRequester();
/// <summary>
/// The long is passed by ref together with a format string, so the target works on the caller's
/// variable.
/// </summary>
internal delegate string LongStringFormatter(ref long value, string format);
internal delegate object ObjectAdapter(object o);
internal delegate bool ObjectPredicate(object o);
internal delegate string ObjectDescriber(object o);
internal delegate System.TimeSpan ObjectTimeSpanResolver(object o);
internal delegate void BitmapCacheAction(object o, System.Windows.Media.Imaging.BitmapCacheOption opt);
/// <summary>
/// The shape matches Panel.SetZIndex, which takes an element and an integer Z order.
/// </summary>
internal delegate void UiElementIndexAction(System.Windows.UIElement elem, int zIndex);
internal delegate void ObjectCleanup(object o);
internal delegate string ObjectStringifier(object o);
internal delegate char IntToCharConverter(int value);
internal delegate object ObjectSource();
internal delegate void ObjectPairTrigger(object o, object p);
internal delegate System.Guid ObjectGuidResolver(object o);
internal delegate void ObjectPairDispatcher(object o, object p);
internal delegate string ObjectKeyResolver(object o);
internal delegate bool ColorComparer(System.Windows.Media.Color a, System.Windows.Media.Color b);
internal delegate object ObjectSlotProvider();
internal delegate bool ConditionCheck();
internal delegate object ObjectIndexLookup(object o, int index);
internal delegate object ObjectBuffer();
internal delegate decimal DecimalProvider();
/// <summary>
/// The ref DateTime and the double offset are both supplied by the caller, and the shifted value
/// comes back as the result.
/// </summary>
internal delegate System.DateTime DateTimeShifter(ref System.DateTime dt, double value);
internal delegate object ObjectPool();
internal delegate string ObjectTagResolver(object o);
internal delegate object ObjectProjector2(object o);
internal delegate void ObjectIndexAction(object o, int index, object value);
internal delegate void ObjectStringReceiver(object o, string s);
internal delegate object StringHandleFactory(string s);
internal delegate void VisibilityAction(object o, System.Windows.Visibility v);
internal delegate object ObjectSpawner();
internal delegate object StringModelFactory(string s);
internal delegate void StringObjectAction(string s, object o);
internal delegate void RectAction(object o, System.Windows.Rect r);
internal delegate object ObjectProducer();

/// <summary>
/// Until assigned, _width and _height read as 0.0 and _items reads as null, so any reader must
/// handle a missing list.
/// </summary>
internal class Viewport
{
    private double _width;
    private System.Collections.Generic.List<ConnectionInfo> _items;
    private double _height;
}

internal delegate void ObjectReleaser(object o);
/// <summary>
/// The flags and name match the inputs of CSharpArgumentInfo.Create, used when building dynamic
/// call sites.
/// </summary>
internal delegate object BinderCallSiteFactory(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags f, string name);
internal delegate object StringCommandFactory(string s);
internal delegate object ProcessStartFactory(System.Diagnostics.ProcessStartInfo info);
internal delegate int ObjectIntFunc(object o);
internal delegate string StringFactory();
internal delegate object ObjectIntPtrResolver(object o, IntPtr p);
/// <summary>
/// The result is a MessageBoxResult, which tells the caller which button closed the dialog.
/// </summary>
internal delegate System.Windows.MessageBoxResult MessageDialogPrompt(string s);
internal delegate object StringObjectLoader(string s);
internal delegate void ObjectFlagAction(object o, bool b);
/// <summary>
/// The string and the array are passed as separate arguments, so the target gets both together.
/// </summary>
internal delegate void StringArrayAction(string s, string[] args);

#pragma warning restore
