/*
 * Keeps a list of unsigned handles, a fixed capacity and private slot states.
 */
using System.Collections.Generic;

public class HandleTable
{
    private readonly List<uint> handles;
    private readonly int capacity;

    private enum SlotState : int
    {
        None = 0,
        Primary = 1,
        Secondary = 2,
        Tertiary = 3,
    }
}
