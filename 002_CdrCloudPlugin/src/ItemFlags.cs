/// <summary>
/// Names alias shared values, so Error, Hand and Stop are all 16.
/// </summary>
public enum ItemFlags : uint
{
    Error = 16u,
    None = 0u,
    Information = 64u,
    Asterisk = 64u,
    Exclamation = 48u,
    Warning = 48u,
    Hand = 16u,
    Question = 32u,
    Stop = 16u,
    UserIcon = 128u,
}
