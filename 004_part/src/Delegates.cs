internal delegate void ItemAction(object item);
internal delegate string TextFormatter(object source, string first, string second);
internal delegate void ObjectCallback(object item);
internal delegate object NameResolver(string name);
internal delegate void PairHandler(object first, object second);
internal delegate void FlagSetter(object target, bool value);
internal delegate double ObjectMeasure(object target);
internal delegate void NamedValueSetter(object target, string value);
