/*
 * Drives the title screen. On Start it loads parameters, plays the title music, refreshes the
 * language and enables Continue only when the save file exists. New or quick games ask for
 * confirmation when a save exists. Then they clear popups, the save and embryo state before fading
 * to the chosen scene. Continue fades to the loading scene with the player flagged as loading.
 * Other handlers switch language, open popups, open store or community pages chosen by platform,
 * and show the platform achievements UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// Inspector-assigned references, grouped so the serialized ui field shows them as one block.
	/// </summary>
	[System.Serializable]
	public class UI
	{
	    
		public Popup OptionsPanel;
        public Button ContinueButtonMobile;
        public Button ContinueButtonPC;
		public Text BuildNumber;
		public Popup PopupOptions;
        public Popup PopupNewGame;
        public PopupConfirm PopupConfirmAction;
		public Popup PopupCredits;
        public FadeToBlack FadeToBlack;
	}
	
	public UI ui;
	public AudioClip TitleMusic;
	public static MainMenu Instance;
	
	/// <summary>
	/// Scene index read by LoadLevel when a fade ends; each path into a fade sets it first.
	/// </summary>
	private int _levelToLoad;
    private string _currentLanguage;

    public void OnEnable()
	{
		Instance = this;
	}
	
	private void Start()
	{

        float StartTime = PlayerPrefs.GetFloat("StartTime");
        Application.targetFrameRate = 60;
        GameplayManager.Instance.Parameters.Load();
        PlayMusic();
        if (PlayerPrefs.HasKey("Language"))
        {
            GameplayManager.Instance.RefreshLanguageInGame();
        }
        else
        {
            GameplayManager.Instance.RefreshLanguageInGame();
        }
        // Keeps this menu object alive across scene loads, so Instance stays valid after the level
        // changes.
        DontDestroyOnLoad(this);
        
        // Both Continue buttons, one per platform layout, are interactable only while the save
        // file exists.
        ui.ContinueButtonMobile.interactable = SaveManager.Instance.ExistSaveFilePath("outthereomega.sav");
        ui.ContinueButtonPC.interactable = SaveManager.Instance.ExistSaveFilePath("outthereomega.sav");
        ui.BuildNumber.text = "Version : " + GameplayManager.Instance.Parameters.Version;
	}
	
	private void Update()
	{
		// Escape opens the quit confirmation rather than quitting at once, and GetKeyUp fires once
		// per release.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			QuitGame();
		}
	}
	
    private void PlayMusic()
    {
        if (Audio.Instance != null)
        {
            Audio.Instance.PlayMusic(TitleMusic, 2f, true);
        }
    }

    public void SetFrenchLanguage()
    {
        // Each language setter writes Parameters.Language, then asks GameplayManager to refresh
        // the in-game language.
        GameplayManager.Instance.Parameters.Language = Language.fr;
        GameplayManager.Instance.RefreshLanguageInGame();
    }

    public void SetEnglishLanguage()
    {
        GameplayManager.Instance.Parameters.Language = Language.en;
        GameplayManager.Instance.RefreshLanguageInGame();
    }

    public void SetRussianLanguage()
    {
        GameplayManager.Instance.Parameters.Language = Language.ru;
        GameplayManager.Instance.RefreshLanguageInGame();
    }

    public void SetGermanLanguage()
    {
        GameplayManager.Instance.Parameters.Language = Language.de;
        GameplayManager.Instance.RefreshLanguageInGame();
    }

    public void SetSpanishLanguage()
    {
        GameplayManager.Instance.Parameters.Language = Language.es;
        GameplayManager.Instance.RefreshLanguageInGame();
    }

    public void SetPortugueseLanguage()
    {
        GameplayManager.Instance.Parameters.Language = Language.pt;
        GameplayManager.Instance.RefreshLanguageInGame();
    }

    public void SetChineseLanguage()
    {
        GameplayManager.Instance.Parameters.Language = Language.cn;
        GameplayManager.Instance.Parameters.Language = Language.en;
        GameplayManager.Instance.RefreshLanguageInGame();
    }

    public void ShowOptionsPanelMobile()
    {
        ui.OptionsPanel.Show();
    }

    public void HideOptionsPanelMobile()
    {
        ui.OptionsPanel.Hide();
    }

	public void ShowOptions()
	{
		ui.PopupOptions.Show();
	}
	
	public void HideOptions()
	{
		ui.PopupOptions.Hide();
	}
    
	public void ContinueGame()
    {
        // Flags the player to load the saved game, then fades and loads the loading scene.
        GameplayManager.Instance.Player.IsLoadingGame = true;
        _levelToLoad = Constant.LOADING_ID_SCENE;
        ui.FadeToBlack.StartFadeToBlack(LoadLevel);
    }
    
	public void NewGame()
	{
        // With a save present, the new-game options popup opens only after the player confirms
        // losing progress.
        if (SaveManager.Instance.ExistSaveFilePath("outthereomega.sav"))
        {
            ui.PopupConfirmAction.Show(LanguageDictionary.Instance.GetInterfaceDesc("newGameDeleteProgress"), ShowGameOptions);
        }
        else {
            ShowGameOptions();
        }
	}

    private void ShowGameOptions()
    {
        ui.PopupNewGame.Show();
    }


	/// <summary>
	/// Order matters: _levelToLoad must be set before the fade starts, because LoadLevel reads it
	/// when the fade ends. Popups, the save and embryo state are cleared first.
	/// </summary>
	public void StartNewGame(int scene_id)
    {
        GameplayManager.Instance.Player.IsLoadingGame = false;
        _levelToLoad = scene_id;
        PopupManager.Instance.Popups.Clear();
        SaveManager.Instance.DeleteSavedGame("outthereomega.sav");
        EmbryoManager.ResetAll();
        ui.FadeToBlack.StartFadeToBlack(LoadLevel);
    }

    public void NewGameImmediate()
    {
        // Full new game, starting with the intro scene.
        StartNewGame(Constant.INTRO_ID_SCENE);
    }

    private void QuickGameImmediate()
    {
        // Skips the intro and goes straight to the loading scene, with the same reset done in
        // StartNewGame.
        StartNewGame(Constant.LOADING_ID_SCENE);
    }
    
    public void QuickGame()
    {
        if (SaveManager.Instance.ExistSaveFilePath("outthereomega.sav"))
        {
            // Same confirmation as NewGame, but confirming starts the game at once without the
            // options popup.
            ui.PopupConfirmAction.Show(LanguageDictionary.Instance.GetInterfaceDesc("newGameDeleteProgress"), QuickGameImmediate);
        }
        else {
            QuickGameImmediate();
        }
    }

    private void LoadLevel()
    {
        Application.LoadLevel(_levelToLoad);
    }

    public void QuitGame()
    {
        // The confirmation callback stops music, flags Parameters as quitting, starts the fade
        // toward the splash screen and calls Application.Quit in the same step.
        ui.PopupConfirmAction.Show(LanguageDictionary.Instance.GetInterfaceDesc("confirmQuit"),()=>{
            Audio.Instance.StopMusic();
			GameplayManager.Instance.Parameters.IsQuitting = true;
			ui.FadeToBlack.StartFadeToBlack(LoadSplashScreen);
			
			Application.Quit();
			
        });
    }

    private void LoadSplashScreen()
    {
        Application.LoadLevel(Constant.SPLASH_SCREEN_SCENE);
    }

	
	public void ShowCredits()
	{
		ui.PopupCredits.Show();
	}
	
	public void ShowFacebook()
	{
		Application.OpenURL("https://www.facebook.com/outtherespaceadventure");
	}
	
	public void ShowTwitter()
	{
		Application.OpenURL("https://twitter.com/SolteMex");
	}
	
	public void RateTheGame()
	{
		if(GameplayManager.IsMobile())
		{
            // Mobile builds pick the Amazon page when the bundle identifier contains "amazon" or
            // "underground", and the Google Play page otherwise. Other platforms open the Steam
            // recommendation page.
            if(BundleIdentificator.Instance.bundleIdentifier.Contains("amazon") || BundleIdentificator.Instance.bundleIdentifier.Contains("underground"))
            {
                Application.OpenURL("http://www.amazon.com/SolteMex-Studio-Out-There-Edition/dp/B00IHK3VDS/ref=sr_1_1?s=mobile-apps&ie=UTF8&qid=1442582294&sr=1-1&keywords=Out+There%3A+%CE%A9+Edition#customerReviews");
            } else {
				Application.OpenURL("market://details?id=com.soltemex.google.games.outthere");
            }
            
		}
		else {
			Application.OpenURL("http://store.steampowered.com/recommended/recommendgame/334420");
		}
	}
	
	public void ShowForum()
	{
		// Mobile opens a community forum; other platforms open the Steam discussions.
		if(GameplayManager.IsMobile())
			Application.OpenURL("http://outthere.forumactif.org/");
		else 
		Application.OpenURL("http://steamcommunity.com/app/334420/discussions/");
	}
	
	public void ShowMoreGames()
	{
		if(GameplayManager.IsMobile())
		{
            // Same store split as RateTheGame: the Amazon or Google Play publisher listing on
            // mobile, and a studio site elsewhere.
            if (BundleIdentificator.Instance.bundleIdentifier.Contains("amazon") || BundleIdentificator.Instance.bundleIdentifier.Contains("underground"))
            {
                Application.OpenURL("https://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=SolteMex%20Studio&node=2350149011");
            }
            else
            {
				Application.OpenURL("market://search?q=pub:SolteMex Studio");
            }
        }
			
		else 
			Application.OpenURL("http://www.studio.example");
	}
	
	public void ShowSoundtrack()
	{
		if(GameplayManager.IsMobile())
		{
            // Same split again for the soundtrack page.
            if (BundleIdentificator.Instance.bundleIdentifier.Contains("amazon") || BundleIdentificator.Instance.bundleIdentifier.Contains("underground"))
            {
                Application.OpenURL("https://www.amazon.com/There-Omega-Original-Video-Soundtrack/dp/B01LX5SML2");
            }
            else
            {
                Application.OpenURL("https://play.google.com/store/music/album/Sample_Composer_Out_There_Omega_Edition?id=Bj6qte7ebxcfy33lwpzuczyyqai");
            }
        }
			
		else 
			Application.OpenURL("http://composer.example/album/out-there-omega-edition");
	}
	
	public void ShowSteamLeaderboard()
	{
	}
	
	public void ShowIOSLeaderboard()
	{
		// Opens the achievements UI when the local user is signed in. Otherwise it starts Game
		// Center sign-in and opens no UI in this call.
		if(Social.localUser.authenticated)
		{
			Social.ShowAchievementsUI();
		}
		else
		{
			IOS_GameCenterManager.Instance.Authenticate();
		}
				
	}
	
	public void ShowAndroidLeaderboard()
	{
        // Android counterpart: starts Google Play Games sign-in when the user is not yet
        // authenticated.
        if (Social.localUser.authenticated)
		{
            Social.ShowAchievementsUI();
        }
        else
		{
			Android_GooglePlayGamesManager.Instance.Authenticate();
        }
	}
}
