/*
 * Keeps a list of uint ids with a fixed capacity, plus a private scan mode.
 */
using System.Collections.Generic;

public class DropTargetState
{
    private readonly List<uint> ids;
    private readonly int capacity;

    /// <summary>
    /// Values are not in declared order: None 0, Normal 1, Full 2, Fast 3.
    /// </summary>
    private enum ScanMode : int
    {
        Fast = 3,
        Normal = 1,
        None = 0,
        Full = 2,
    }
}
