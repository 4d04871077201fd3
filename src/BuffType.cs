/// <summary>
/// The four buff kinds; Scenes.Pickups builds one pickup for each, in this order.
/// </summary>
public enum BuffType
{
    SpeedBoost,
    JumpBoost,
    Invincibility,
    DamageBoost,
}
