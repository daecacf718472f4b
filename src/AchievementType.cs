/// <summary>
/// The two kinds of achievement that an Achievement record can name.
/// </summary>
public enum AchievementType
{
    ScanAPlanet,
    DismantleSpaceFolder
}
