using System;

[Serializable]
internal struct ReadingSet
{
    /// <summary>
    /// The fields are readonly, but the array elements can still change through shared references.
    /// </summary>
    private readonly int count;
    private readonly uint[] values;
    private static readonly ReadingSet presetOne;
    private static readonly ReadingSet presetTwo;
    private static readonly ReadingSet presetThree;
    private static readonly ReadingSet presetFour;
}
