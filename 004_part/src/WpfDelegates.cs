/// <summary>
/// Declares delegate signatures for WPF imaging, color, layout and UI Automation work, many taking
/// and returning plain object, plus a value struct and a numbered enum. No member holds or calls
/// another; each delegate only fixes a call shape. This delegate's five parameters line up with
/// RenderTargetBitmap's constructor: pixel width, pixel height, dpiX, dpiY and pixel format. The
/// ref Color delegates that return a byte have the open-delegate shape of a Color channel getter,
/// with the struct passed by reference as this.
/// </summary>
internal delegate object BitmapCreator(int p0, int p1, double p2, double p3, System.Windows.Media.PixelFormat p4);

internal delegate void BitmapCacheSetter(object p0, System.Windows.Media.Imaging.BitmapCacheOption p1);

internal delegate byte ColorChannelReader(ref System.Windows.Media.Color p0);

internal delegate object ObjectSupplier();

internal delegate object AutomationTreeFinder(object p0, System.Windows.Automation.TreeScope p1, object p2);

internal delegate void ObjectVoidHandler(object p0);

internal delegate void ElementIndexAction(System.Windows.UIElement p0, int p1);

internal delegate object ObjectGetter();

internal delegate void ObjectNotifier(object p0);

internal delegate object ImageObjectFactory(System.Drawing.Image p0);

internal delegate object ObjectLoader();

internal delegate double RectWidthReader(ref System.Windows.Rect p0);

internal delegate object ObjectCreator();

internal delegate void CornerRadiusSetter(object p0, System.Windows.CornerRadius p1);

internal delegate void ObjectPairHandler(object p0, object p1);

internal delegate void ObjectFlagSetter(object p0, bool p1);

internal delegate object ObjectMapper(object p0);

internal delegate object ObjectUnwrapper(object p0);

internal delegate byte ColorChannelSelector(ref System.Windows.Media.Color p0);

/// <summary>
/// As a struct it is copied on assignment. That copies the words reference but not the array, so
/// copies share and see each other's element changes.
/// </summary>
internal struct MultiWordValue
{
    private int length;
    private uint head;
    private uint[] words;
    private bool flag;
}

internal delegate object ObjectRequester();

internal delegate System.Windows.GridLength GridLengthFactory(double p0);

internal delegate object ObjectSource();

internal delegate object NamedObjectFactory(string p0, object p1);

internal delegate void ObjectPairNotifier(object p0, object p1);

internal delegate int ObjectIntMapper(object p0);

internal delegate object ObjectBinaryOperator(object p0, object p1);

internal delegate System.IntPtr IntPtrFactory(int p0);

internal delegate double ObjectDoubleReader(object p0);

internal delegate object AutomationTreeLookup(object p0, System.Windows.Automation.TreeScope p1, object p2);

internal delegate object ObjectUnaryMapper(object p0);

internal delegate object ObjectBuilder();

internal delegate bool ObjectPredicate(object p0, object p1);

/// <summary>
/// Values run 0 through 6 with no gaps; declaration order does not affect them since each is
/// explicit.
/// </summary>
public enum StepFlags : uint
{
    Four = 4u,
    One = 1u,
    Zero = 0u,
    Six = 6u,
    Three = 3u,
    Two = 2u,
    Five = 5u,
}

internal delegate object ProcessStartInfoFactory(System.Diagnostics.ProcessStartInfo p0);

internal delegate void ObjectPairDispatcher(object p0, object p1);

internal delegate void ObjectReleaser(object p0);
