/*
 * Finds the achievement of the given type in the shared game data and, when the Google Play Games
 * manager exists, reports its Google ID with 100.0 progress.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
	public static AchievementManager Instance;
	
	
	private void OnEnable()
	{		
		Instance = this;
	}
	
	public void UnlockAchievement(AchievementType achievementType)
	{
		Achievement achievement = Data.Instance.Achievements.Find(a => a.Type == achievementType);
		
		// Achievements for Android
		if(Android_GooglePlayGamesManager.Instance != null)
		{
			Android_GooglePlayGamesManager.Instance.UnlockAchievement(achievement.GoogleID, 100.0);
		}
	}
}
