/*
 * Serializable record pairing an achievement kind with its GoogleID string.
 */
using System;

[Serializable]
public class Achievement
{
    public AchievementType Type;
    public string GoogleID;
}
