/// <summary>
/// Seven phase values numbered 0 to 6.
/// </summary>
public enum Phase : uint
{
    Phase0 = 0u,
    Phase3 = 3u,
    Phase6 = 6u,
    Phase2 = 2u,
    Phase5 = 5u,
    Phase4 = 4u,
    Phase1 = 1u,
}
