/*
 * Scene singleton that signs in through Unity's Social API and reports achievement progress by id,
 * ignoring whether either call succeeds.
 */
using UnityEngine;

public class Android_GooglePlayGamesManager : MonoBehaviour
{
    public static Android_GooglePlayGamesManager Instance;

    private void OnEnable()
    {
        Instance = this;
    }

    public void UnlockAchievement(string id, double progress)
    {
        Social.ReportProgress(id, progress, success => { });
    }

    public void Authenticate()
    {
        Social.localUser.Authenticate(success => { });
    }
}
