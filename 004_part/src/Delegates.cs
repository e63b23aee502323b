internal delegate void ItemAction(object item);
internal delegate object ObjectTransform(object input);
internal delegate string TextFormatter(object source, string first, string second);
internal delegate void ObjectCallback(object item);
internal delegate object NameResolver(string name);
internal delegate void PairHandler(object first, object second);
internal delegate int ObjectCounter(object target);
/// <summary>
/// Color is a struct, so ref lets the selector read or change the caller's own colour rather than a
/// copy.
/// </summary>
internal delegate byte ColorChannelSelector(ref System.Windows.Media.Color color);
internal delegate void FlagSetter(object target, bool value);
internal delegate double ObjectMeasure(object target);
internal delegate void NamedValueSetter(object target, string value);
internal delegate object ObjectFactory();
