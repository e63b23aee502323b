/// <summary>
/// Declares internal delegate types that only fix callback signatures over object, string, bool,
/// double and DateTime values; they hold no logic, so any method with a matching signature can be
/// bound to them.
/// </summary>
internal delegate void ItemAction(object item);
internal delegate string TextFormatter(object source, string first, string second);
internal delegate void ObjectCallback(object item);
internal delegate object NameResolver(string name);
internal delegate void PairHandler(object first, object second);
internal delegate void FlagSetter(object target, bool value);
internal delegate double ObjectMeasure(object target);
internal delegate void NamedValueSetter(object target, string value);

internal delegate void ObjectStringAction(object p0, string p1);

internal delegate object ObjectResultFunc(object p0);

internal delegate object ObjectConverter(object p0);

internal delegate void ObjectPairAction(object p0, object p1);

internal delegate object ObjectProvider();

internal delegate object ObjectTransform(object p0);

/// <summary>
/// The first DateTime is passed by ref, so a bound method can overwrite the caller's variable as
/// well as return its int result.
/// </summary>
internal delegate int DateTimeComparer(ref System.DateTime p0, System.DateTime p1);

internal delegate void ObjectDoubleAction(object p0, double p1);
