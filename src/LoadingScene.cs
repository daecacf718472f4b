/*
 * After 0.1 seconds, stores realtime since startup as StartTime in PlayerPrefs, then loads the
 * game scene.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour
{
	private void Start()
	{
        Invoke("LoadLevel", 0.1f);
	}

    private void LoadLevel()
    {
        PlayerPrefs.SetFloat("StartTime", Time.realtimeSinceStartup);
        PlayerPrefs.Save();
        Application.LoadLevel(Constant.GAME_SCENE);
    }
}
