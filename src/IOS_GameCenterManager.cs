/*
 * Scene singleton that asks Unity's Social API to sign in the local user, ignoring the outcome.
 */
using UnityEngine;

public class IOS_GameCenterManager : MonoBehaviour
{
    public static IOS_GameCenterManager Instance;

    private void OnEnable()
    {
        Instance = this;
    }

    public void Authenticate()
    {
        Social.localUser.Authenticate(success => { });
    }
}
