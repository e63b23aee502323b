/// <summary>
/// Seven distinct values from 0 to 6; declaration order does not affect them, since each is
/// assigned explicitly.
/// </summary>
public enum RenderMode : uint
{
    ModeTwo = 2u,
    ModeThree = 3u,
    ModeFour = 4u,
    ModeZero = 0u,
    ModeOne = 1u,
    ModeSix = 6u,
    ModeFive = 5u,
}
