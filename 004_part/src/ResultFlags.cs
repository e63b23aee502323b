/// <summary>
/// Named uint constants where several names share a value: 16 appears three times, and 48 and 64
/// twice each, so those names are interchangeable.
/// </summary>
public enum ResultFlags : uint
{
    Sixteen = 0x10u,
    FortyEightA = 0x30u,
    SixteenB = 16u,
    FortyEightB = 48u,
    SixtyFourA = 0x40u,
    ThirtyTwo = 0x20u,
    OneTwentyEight = 128u,
    Zero = 0u,
    SixteenC = 16u,
    SixtyFourB = 0x40u,
}

internal delegate object StringObjectFactory(string p0);

internal delegate void ObjectStringNotifier(object p0, string p1);
