/*
 * Declares delegate types whose parameters come from WPF, System.Drawing, System.IO,
 * System.ServiceProcess and NLog. It also holds a license result enum, a few data holders and a
 * set of message strings. Most delegates take their receiver as object, so any instance can be
 * passed and a type mismatch appears only when the bound member runs. The ones that take a struct
 * by ref let the callee act on the caller's value in place rather than on a copy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using System.Text;
using System.Windows;
using System.Windows.Media.Imaging;
using NLog;

internal delegate object ObjectMapper2(object source);

internal delegate void ObjectStringHandler2(object target, string value);

internal delegate bool ObjectPredicate2(object target);

/// <summary>
/// The six integer parts and DateTimeKind follow the order of the DateTime constructor that takes a
/// kind, so the arguments must be given in that order.
/// </summary>
internal delegate DateTime DateTimeBuilder(int year, int month, int day, int hour, int minute, int second, DateTimeKind kind);

internal delegate object ObjectConverter(object source);

/// <summary>
/// The service arrives as object while the status and timeout keep their real types, so only the
/// receiver is checked at call time.
/// </summary>
internal delegate void ServiceStatusHandler(object service, ServiceControllerStatus status, TimeSpan timeout);

internal delegate void ObjectPairHandler2(object first, object second);

internal delegate object ObjectGetter();

/// <summary>
/// All parameters except the first three are plain values, so the encoding, line ending mode, flag,
/// size and both counts are fixed by the caller when the call is made.
/// </summary>
internal delegate object TargetFactory(NLog.Config.ISetupConfigurationTargetBuilder builder, NLog.Layouts.Layout firstLayout, NLog.Layouts.Layout secondLayout, Encoding encoding, NLog.Targets.LineEndingMode lineEnding, bool flag, long size, int firstCount, int secondCount);

internal delegate object ObjectSupplier2();

internal delegate char IntToCharConverter(int value);

internal delegate object ObjectPointerMapper(object target, nint pointer);

internal delegate object ObjectProvider();

internal delegate void ObjectVoidHandler(object target);

internal delegate void ObjectNameHandler(object target, string name);

internal delegate void ObjectPairAction4(object first, object second);

/// <summary>
/// The parameters follow a Graphics.DrawImage overload: a destination rectangle, source coordinates
/// and size, and a GraphicsUnit for reading them.
/// </summary>
internal delegate void DrawImageHandler(object graphics, object image, Rectangle destination, int x, int y, int width, int height, GraphicsUnit unit);

internal class Caption
{
    private static readonly string text = "0AF9CE65";
}

/// <summary>
/// The two native handles, the source rectangle and the size options follow
/// Imaging.CreateBitmapSourceFromHBitmap; the result is returned as object.
/// </summary>
internal delegate object BitmapSourceFactory(nint bitmap, nint palette, Int32Rect sourceRect, BitmapSizeOptions sizeOptions);

internal delegate object ObjectGenerator();

internal delegate void ObjectCallbackA(object target);

internal delegate void ObjectCallbackB(object target);

internal delegate void ObjectStringCallback2(object target, string value);

internal delegate void ObjectCallbackC(object target);

internal delegate void GridLengthHandler(object target, GridLength length);

internal delegate object ObjectTransform(object source);

internal delegate long ObjectLongGetter(object target);

internal delegate object ObjectFlagHandler2(object first, object second, bool flag);

/// <summary>
/// Taking the int by ref lets a member that runs on the value itself be called without boxing or
/// copying it.
/// </summary>
internal delegate string RefIntStringGetter(ref int value);

internal delegate void ObjectNamedHandler(object target, string name);

internal delegate string StringMapper(string value);

internal delegate object ObjectFactoryB();

internal delegate void StringHandler(string value);

internal delegate object ObjectFactoryC();

internal delegate object ObjectPointerFactory(object target, nint pointer);

internal delegate string StringGetter9();

internal delegate string ObjectStringGetter(object target);

internal delegate void ObjectCallbackD(object target);

internal delegate void ObjectPairCallback2(object first, object second);

internal delegate string RefLongStringGetter(ref long value);

internal delegate string ByteArrayStringGetter(byte[] data);

/// <summary>
/// Each value is set explicitly and 0 to 9 each appear once, so declaration order does not matter.
/// default(LicenseStatus) and any zero-filled field read as Ok.
/// </summary>
public enum LicenseStatus
{
	SerialUnknown = 7,
	Ok = 0,
	Corrupted = 4,
	BadCode = 5,
	BadReply = 2,
	Expired = 8,
	Banned = 3,
	NoConnection = 1,
	AlreadyUsed = 6,
	NotAvailable = 9
}

internal delegate void ObjectStringEvent(object target, string value);

internal delegate void ObjectTripleHandler(object first, object second, object third);

/// <summary>
/// The builder is passed by ref because AsyncVoidMethodBuilder is a struct, and a copy would not
/// carry its updates back to the caller.
/// </summary>
internal delegate void AsyncBuilderHandler(ref AsyncVoidMethodBuilder builder, object stateMachine);

/// <summary>
/// The path, pattern and SearchOption follow Directory.GetFiles, with the result typed as object.
/// </summary>
internal delegate object FileSearchFunc(string path, string pattern, SearchOption option);

/// <summary>
/// The rectangle, buffer pointer, buffer size and stride follow WriteableBitmap.WritePixels, so the
/// buffer must hold at least bufferSize bytes laid out by stride.
/// </summary>
internal delegate void RenderHandler(object target, Int32Rect rect, nint buffer, int bufferSize, int stride);

internal delegate void ObjectFlagHandlerB(object target, bool flag);

internal delegate void ObjectPairHandlerB2(object first, object second);

internal delegate DateTimeOffset DateTimeOffsetGetter();

internal delegate Rectangle RectangleGetter(object target);

internal delegate string ObjectStringSelector(object target);

internal delegate object ObjectSelectorB(object target);

/// <summary>
/// A null return is a third answer apart from true and false.
/// </summary>
internal delegate bool? NullableBoolGetter(object target);

internal delegate void NullableLongHandler(object target, long? value);

internal delegate string StringFactory();

internal delegate object ObjectSelectorC(object target);

/// <summary>
/// The Rectangle is taken by ref, so changes to its position or size stay in the caller's variable.
/// </summary>
internal delegate void RectangleAdjuster(ref Rectangle rectangle, int x, int y, int width, int height);

internal delegate object StringObjectFactory(string value);

internal delegate string ObjectStringSelectorB(object target);

internal delegate bool ObjectPredicateB2(object target);

internal delegate double DoubleBinaryOp(double left, double right);

internal delegate bool ObjectPairPredicate2(object first, object second);

internal delegate void ThicknessHandler(object target, Thickness thickness);

internal delegate void AlignmentHandler(object target, HorizontalAlignment alignment);

internal delegate object ObjectPointerGetter(object target, nint pointer);

internal delegate object ObjectFactoryD(object source);

internal delegate int ObjectIntGetter(object target);

internal delegate object StringObjectFactoryB(string value);

internal delegate object ObjectFactoryE();

internal delegate object ObjectFactoryF(object source);

internal delegate object ObjectFactoryG();

/// <summary>
/// The format string and argument array follow string.Format, so placeholders index into arguments.
/// </summary>
internal delegate string StringFormatter(string format, object[] arguments);

internal delegate object ObjectPointerMapperB(object target, nint pointer);

internal delegate double ObjectDoubleGetter(object target);

internal delegate object ObjectFactoryH();

internal delegate int RefTimeSpanIntGetter(ref TimeSpan value);

internal delegate int ObjectPairComparer(object first, object second);

internal delegate void ObjectTripleHandlerB(object first, object second, object third);

internal delegate object ObjectFactoryI();

internal delegate object ObjectPointerMapperC(object target, nint pointer);

internal delegate void ObjectPairHandlerC2(object first, object second);

internal delegate string StringPairFunc(string first, string second);

/// <summary>
/// The mode, access and share values follow File.Open and are passed as given.
/// </summary>
internal delegate object FileOpener(string path, FileMode mode, FileAccess access, FileShare share);

internal delegate void UriHandler(object target, Uri uri);

internal delegate bool ObjectPredicateC2(object target);

internal delegate void ObjectStringHandlerB2(object target, string value);

internal delegate object UriObjectFactory(Uri uri);

internal delegate string StringGetterB();

internal delegate bool StringPairPredicate(string first, string second);

internal delegate object ObjectIntHandler(object target, int value);

internal delegate void ObjectStringHandlerC2(object target, string value);

internal delegate void ObjectStringHandlerD2(object target, string value);

internal delegate void RectHandler(object target, Rect rect);

internal delegate object ObjectPairFlagFactory(object first, object second, bool flag);

/// <summary>
/// start is taken by ref so the difference can be computed on it without a copy; the TimeSpan
/// result is end measured against start.
/// </summary>
internal delegate TimeSpan DateTimeDiffer(ref DateTime start, DateTime end);

internal delegate object ObjectFactoryJ(object source);

internal delegate DateTime DateTimeGetterB();

internal delegate object ObjectFactoryK();

internal delegate void ObjectStringHandlerE2(object target, string value);

internal delegate void FilterHandler(string first, string second, string third, Dictionary<string, string> values, Func<object, bool> filter);

internal delegate void ObjectTwoStringHandler(object target, string first, string second);

internal delegate void ObjectPairHandlerD(object first, object second);

internal delegate object FileOpenerB(string path, FileMode mode);

internal delegate void ObjectPairHandlerE(object first, object second);

internal delegate object StringObjectFactoryC(string value);

internal delegate void ObjectPairHandlerF(object first, object second);

internal delegate object ObjectFactoryL();

internal delegate void ObjectLongHandler(object target, long value);

internal delegate void StringHandlerB(string value);

internal delegate void ObjectCallbackE(object target);

/// <summary>
/// The four static instances have no initializer, so each starts as default(Marker) with length
/// zero and words null. Being Serializable, both fields are included when an instance is
/// serialized.
/// </summary>
[Serializable]
internal struct Marker
{
	private readonly int length;

	private readonly uint[] words;

	private static readonly Marker empty;

	private static readonly Marker small;

	private static readonly Marker medium;

	private static readonly Marker large;
}

internal delegate void ConditionalHandler(string first, string second, bool flag, string third, Func<bool> condition);

internal delegate void ObjectPairHandlerG(object first, object second);

internal delegate object RectFactory(Rect rect);

internal delegate bool StringPairPredicateB(string first, string second);

internal delegate object ObjectPointerFactoryB(object target, nint pointer);

internal delegate object ObjectFactoryM();

internal delegate void ObjectPairHandlerH(object first, object second);

internal delegate void StringObjectHandler(string key, object value);

internal delegate void ObjectPairHandlerI(object first, object second);

/// <summary>
/// Groups log messages in three families, each repeated for several named kinds. The fields are not
/// readonly, so their text can be reassigned at run time.
/// </summary>
internal class MessageCatalog
{
	/// <summary>
	/// GetCurrentClassLogger names the logger after this class, so NLog rules for that name filter
	/// these messages.
	/// </summary>
	private static readonly Logger logger = LogManager.GetCurrentClassLogger();

	private static string slrLoginAttempt = "SLR login attempt";

	private static string radLoginAttempt = "Rad login attempt";

	private static string mgLoginAttempt = "MG login attempt";

	private static string microLoginAttempt = "Micro login attempt";

	private static string classicLoginAttempt = "Classic login attempt";

	private static string slrNormal = "SLR normal";

	private static string radNormal = "Rad normal";

	private static string mgNormal = "MG normal";

	private static string microNormal = "Micro normal";

	private static string classicNormal = "Classic normal";

	private static string slrHysteresis = "SLR hysteresis";

	private static string radHysteresis = "Rad hysteresis";

	private static string mgHysteresis = "MG hysteresis";

	private static string microHysteresis = "Micro hysteresis";
}
