/*
 * Holds a fixed size and a list of 32-bit steps, with a private StepKind enum that numbers four
 * kinds from 0 to 3.
 */
using System.Collections.Generic;

public class StepTable
{
    private readonly int size;
    private readonly List<uint> steps;

    private enum StepKind : int
    {
        StepA = 1,
        StepD = 3,
        StepB = 0,
        StepC = 2,
    }
}
