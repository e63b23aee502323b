/*
 * Declares more loosely typed delegate shapes, including ones using WPF's Rect and
 * MessageBoxResult, along with two small data holders: Series, a start and end value around a list
 * of items, and Record, an optional number with text.
 */
using System;
using System.Collections.Generic;
using System.Windows;

/// <summary>
/// Rect is a struct, so passing it by ref lets the callee read it in place; a Rect held in a
/// property must be copied to a local first.
/// </summary>
internal delegate double RefRectDoubleGetter(ref Rect rect);

internal delegate object ObjectSelector(object target);

internal delegate void ObjectPairNotifier(object sender, object args);

internal delegate DateTime DateTimeGetter();

internal class Series
{
	private double start;

	private List<A1ADAA03> items;

	private double end;
}

internal delegate object StringToObjectFactory(string value);

internal delegate void ObjectPositionHandler(object target, object element, int first, int second);

internal delegate void ObjectTextHandler(object target, string text);

internal delegate void StringPairHandler(string first, string second);

internal delegate MessageBoxResult MessageBoxResultGetter(string message);

internal delegate string StringTransformer2(string value);

internal delegate void ObjectLabelHandler(object target, string label);

internal delegate void ObjectPairEvent(object sender, object args);

internal class Record
{
	/// <summary>
	/// Being nullable, number can stand for "no value" apart from zero.
	/// </summary>
	private long? number;

	private string text;
}
