/// <summary>
/// Enemy_Spikes' states, also its animator trigger names.
/// </summary>
public enum State
{
    Idle,
    Attack,
    Death,
}
