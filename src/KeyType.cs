/// <summary>
/// Door comes first: Door never sets its keyType, so a door takes this default.
/// </summary>
public enum KeyType
{
    Door,
    Chest,
    Master,
}
