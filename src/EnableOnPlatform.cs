/*
 * In Awake, keeps its GameObject active or deactivates it, depending on whether the running
 * platform matches the chosen Platform value.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnableOnPlatform : MonoBehaviour 
{
    public enum Platform
    {
        Mobile,
        PC,
        iOS,
        Android,
        GooglePlayGameService
    }

	public Platform ActiveOnPlatform;

	// Use this for initialization
	void Awake () 
	{
		bool enable = false;
		switch (ActiveOnPlatform)
		{
		// GooglePlayGameService enables the object on every platform.
		case Platform.GooglePlayGameService:

			enable = true;
			break;
		case Platform.Android:
			enable = (Application.platform == RuntimePlatform.Android);
			break;
		case Platform.iOS:
			enable = (Application.platform == RuntimePlatform.IPhonePlayer);
			break;
		case Platform.Mobile:
                enable = GameplayManager.IsMobile();
			break;
		case Platform.PC:
			// && binds tighter than ||, so the !IsMobile check applies only to the WSA players;
			// Linux, Windows and OSX players always enable.
			enable = Application.platform == RuntimePlatform.LinuxPlayer || 
				Application.platform == RuntimePlatform.WindowsPlayer ||  
				Application.platform == RuntimePlatform.OSXPlayer ||  
				(Application.platform == RuntimePlatform.WSAPlayerARM ||  
				Application.platform == RuntimePlatform.WSAPlayerX64 ||  
				Application.platform == RuntimePlatform.WSAPlayerX86 ) && !GameplayManager.IsMobile();
			break;
		}

		// Deactivating here, in Awake, keeps this object's scripts from reaching Start or Update.
		gameObject.SetActive(enable);
	}
}
