/// <summary>
/// Steps zero to six, each distinct; declaration order does not change their values.
/// </summary>
public enum ProcessStep : uint
{
    Step5 = 5u,
    Step3 = 3u,
    Step1 = 1u,
    Step6 = 6u,
    Step4 = 4u,
    Step0 = 0u,
    Step2 = 2u,
}
