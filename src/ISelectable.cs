/// <summary>
/// Marks the data behind a selection button (LevelData, SkinData).
/// </summary>
public interface ISelectable
{
}
