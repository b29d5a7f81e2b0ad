/// <summary>
/// The values of GameState.State.
/// </summary>
public static class State
{
    public const int Running = 1;
    public const int Crashed = 2;
    public const int Dead = 3;
}
