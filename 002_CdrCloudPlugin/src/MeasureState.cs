/*
 * Holds a minimum, a maximum and a list of ConnectionInfo items.
 */
using System.Collections.Generic;

internal class MeasureState
{
    private double minimum;
    private List<ConnectionInfo> items;
    private double maximum;
}
