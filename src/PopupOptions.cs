/*
 * Keeps the options controls and GameplayManager.Instance.Parameters in step. Show snapshots
 * Parameters, loads the sliders, finds the current resolution and redraws each label, icon and
 * check. Sliders and mute buttons feed each other: a zero volume turns the state off, and
 * switching a state on at zero volume nudges the slider up. Language, quality and resolution cycle
 * as wrap-around indexes. Language applies at once, while resolution and quality wait for Apply.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Options popup. Volume changes go live to the audio sources. Cancel restores the snapshot from
/// Show and reapplies audio and language. Apply saves, applies resolution, full screen and quality,
/// and notifies the view.
/// </summary>
public class PopupOptions : Popup {
    [System.Serializable]
    public class UI
    {
        public Text ResolutionText;
        public Text QualityText;
        public Text LanguageText;
        public Image ButtonMusic;
        public Image ButtonSound;
        public Slider MusicSlider;
        public Slider SoundSlider;
        public Image FullScreenChek;
		public Image SkipTravelAnimationCheck;
    }

    public UI ui;

    public Sprite MusicOn;
    public Sprite MusicOff;
    public Sprite SoundOn;
    public Sprite SoundOff;


    public Color CheckOn;
    public Color CheckOff;

    /// <summary>
    /// Default labels, which RefreshLanguageQuality replaces with localized text; their count
    /// bounds the cycle in ChangeQuality.
    /// </summary>
    private string[] Qualities = { "Normal", "High" };
    /// <summary>
    /// An index here is cast to Language in ChangeLanguage, and Show reads
    /// Languages[(int)Language], so this order must match the Language enum values.
    /// </summary>
    private string[] Languages = { "Français", "English", "русский", "Deutsch", "Español", "Português" };

    /// <summary>
    /// Object shown around the resolution and quality change in coChangeResolution; it may be left
    /// unset.
    /// </summary>
    public GameObject screenCleaner;
    private int _indexLanguage;
    private int _indexQuality;
    /// <summary>
    /// Index into Screen.resolutions, applied only when Apply runs the coroutine.
    /// </summary>
    private int _indexResolution;

    private Parameters _previousParameters;


    public override void Show()
    {
        _previousParameters = Instantiate(GameplayManager.Instance.Parameters);
        ui.MusicSlider.value = GameplayManager.Instance.Parameters.MusicVolume;
        ui.SoundSlider.value = GameplayManager.Instance.Parameters.SoundVolume;

        _indexLanguage = (int)GameplayManager.Instance.Parameters.Language;
        ui.LanguageText.text = Languages[_indexLanguage];
        // IndexOf returns -1 when the current resolution is not listed. ChangeResolution(0) then
        // wraps -1 to the last entry, and the label shows that resolution.
        _indexResolution = System.Array.IndexOf(Screen.resolutions, Screen.currentResolution);
        ChangeResolution(0);
        RefreshLanguageQuality();
        ComputeFullScreenCheck();
		
        ComputeMusicIcon();
        ComputeSoundIcon();
        ComputeSkipTravelAnimation();
        base.Show();
    }

    private void RefreshLanguageQuality()
    {
        Qualities = new string[] { 
            LanguageDictionary.Instance.GetInterfaceDesc("normalQuality"),
            LanguageDictionary.Instance.GetInterfaceDesc ("highQuality")
        };
        // IndexQuality indexes these two labels and is also the QualitySettings level set in
        // coChangeResolution.
        ui.QualityText.text = Qualities[GameplayManager.Instance.Parameters.IndexQuality];
    }

    public void Apply()
    {
        GameplayManager.Instance.Parameters.Save();
        // The resolution is applied in a coroutine so the screen cleaner can be shown on a
        // finished frame first.
        StartCoroutine(coChangeResolution());

        if (View.Instance != null)
        {
            // DontRequireReceiver stops BroadcastMessage from logging an error when nothing under
            // View handles QualityChange.
            View.Instance.BroadcastMessage("QualityChange", SendMessageOptions.DontRequireReceiver);
        }
    }

    private IEnumerator coChangeResolution()
    {
        yield return new WaitForEndOfFrame();
        if (screenCleaner != null)
        {
            screenCleaner.SetActive(true);
        }
        yield return new WaitForEndOfFrame();
        // Uses _indexResolution as last chosen in the popup, together with the saved full-screen
        // flag.
        Resolution resolution = Screen.resolutions[_indexResolution];
        Screen.SetResolution(resolution.width, resolution.height, GameplayManager.Instance.Parameters.IsFullScreen);
        QualitySettings.SetQualityLevel(GameplayManager.Instance.Parameters.IndexQuality);
        yield return new WaitForEndOfFrame();
        if (screenCleaner != null)
        {
            screenCleaner.SetActive(false);
        }
        yield return new WaitForEndOfFrame();
    }

    public void Cancel()
    {
        // Parameters is replaced wholesale, but the live audio sources keep the volumes set while
        // browsing. So they are reset from the restored values here, and then the language is
        // refreshed.
        GameplayManager.Instance.Parameters = _previousParameters;

        if (Audio.Instance != null)
        {
            Audio.Instance.CurrentAudioSource.volume = GameplayManager.Instance.Parameters.MusicVolume;
            Audio.Instance.CurrentAudioSource.mute = !GameplayManager.Instance.Parameters.MusicState;
        }
        if (SoundReference.Instance != null)
        {
            SoundReference.Instance.AudioSource.volume = GameplayManager.Instance.Parameters.SoundVolume;
            SoundReference.Instance.AudioSource.mute = !GameplayManager.Instance.Parameters.SoundState;
        }
		
		GameplayManager.Instance.RefreshLanguageInGame();
    }

    public void ToggleMusic()
    {
        GameplayManager.Instance.Parameters.MusicState = !GameplayManager.Instance.Parameters.MusicState;
        if (Audio.Instance != null)
        {
            Audio.Instance.CurrentAudioSource.volume = GameplayManager.Instance.Parameters.MusicVolume;
            Audio.Instance.CurrentAudioSource.mute = !GameplayManager.Instance.Parameters.MusicState;
        }

        // Switching music on at zero volume raises the slider by 0.1 through ChangeMusicVolume.
        if (GameplayManager.Instance.Parameters.MusicState && GameplayManager.Instance.Parameters.MusicVolume == 0f)
        {
            ChangeMusicVolume(.1f);
        }

        ComputeMusicIcon();
    }

    public void ToggleSound()
    {
        GameplayManager.Instance.Parameters.SoundState = !GameplayManager.Instance.Parameters.SoundState;
        if (SoundReference.Instance != null)
        {
            SoundReference.Instance.AudioSource.volume = GameplayManager.Instance.Parameters.SoundVolume;
            SoundReference.Instance.AudioSource.mute = !GameplayManager.Instance.Parameters.SoundState;
        }

        // Same nudge for sound effects when they are switched on at zero volume.
        if (GameplayManager.Instance.Parameters.SoundState && GameplayManager.Instance.Parameters.SoundVolume == 0f)
        {
            ChangeSoundVolume(.1f);
        }

        ComputeSoundIcon();

    }

    public void ComputeMusicIcon()
    {
        if (GameplayManager.Instance.Parameters.MusicState)
        {
            ui.ButtonMusic.sprite = MusicOn;
        }
        else
        {
            ui.ButtonMusic.sprite = MusicOff;
        }
    }

    public void ComputeSoundIcon()
    {
        if (GameplayManager.Instance.Parameters.SoundState)
        {
            ui.ButtonSound.sprite = SoundOn;
        }
        else
        {
            ui.ButtonSound.sprite = SoundOff;
        }
    }

    public void SetMusicVolume(float value)
    {
        // Ignored while IsVisible is false, so any call made before base.Show in Show changes
        // nothing.
        if (!IsVisible)
        {
            return;
        }
        GameplayManager.Instance.Parameters.MusicVolume = value;
        if (Audio.Instance != null)
        {
            // Mute is not changed here; ToggleMusic and Cancel set it from MusicState.
            Audio.Instance.CurrentAudioSource.volume = value;
        }

        // Volume drives the state: any value above zero turns music on, zero turns it off, and the
        // icon follows.
        if (value > 0)
        {
            GameplayManager.Instance.Parameters.MusicState = true;
        }
        else {
            GameplayManager.Instance.Parameters.MusicState = false;
        }

        ComputeMusicIcon();
    }

    public void SetSoundVolume(float value)
    {

        if (!IsVisible)
        {
            return;
        }
        GameplayManager.Instance.Parameters.SoundVolume = value;
        if (SoundReference.Instance != null)
        {
            SoundReference.Instance.AudioSource.volume = value;
        }

        // Same rule for sound: above zero is on, zero is off.
        if (value > 0)
        {
            GameplayManager.Instance.Parameters.SoundState = true;
        }
        else {
            GameplayManager.Instance.Parameters.SoundState = false;
        }

        ComputeSoundIcon();
    }

    public void ChangeMusicVolume(float value)
    {
        // Adds to the slider's value, which the Slider clamps to its own range.
        ui.MusicSlider.value += value;
    }

    public void ChangeSoundVolume(float value)
    {
        ui.SoundSlider.value += value;
    }

    public void ChangeResolution(int value)
    {
        // C# % keeps the sign of the left operand, so stepping -1 from index 0 gives -1, which is
        // mapped to the last entry. With 4 resolutions, 3 + 1 wraps to 0.
        _indexResolution = (_indexResolution + value) % Screen.resolutions.Length;
        if (_indexResolution < 0)
        {
            _indexResolution = Screen.resolutions.Length - 1;
        }
        Resolution resolution = Screen.resolutions[_indexResolution];
        ui.ResolutionText.text = "" + resolution.width + " x " + resolution.height;
    }

    public void ChangeLanguage(int value)
    {
        // Same wrap as ChangeResolution over six languages: from 0, a step of -1 goes to 5.
        _indexLanguage = (_indexLanguage + value) % Languages.Length;
        if (_indexLanguage < 0)
        {
            _indexLanguage = Languages.Length - 1;
        }
        ui.LanguageText.text = Languages[_indexLanguage];
        // The choice is written and applied at once; Cancel restores the previous language.
        GameplayManager.Instance.Parameters.Language = (Language)_indexLanguage;


        GameplayManager.Instance.RefreshLanguageInGame();
        // The quality labels are localized, so they are rebuilt after the language switch.
        RefreshLanguageQuality();
    }

    public void ChangeQuality(int value)
    {
        // Cycles between the two quality levels: 1 + 1 gives 0, and 0 - 1 gives -1, which is
        // mapped to 1.
        GameplayManager.Instance.Parameters.IndexQuality = (GameplayManager.Instance.Parameters.IndexQuality + value) % Qualities.Length;
        if (GameplayManager.Instance.Parameters.IndexQuality < 0)
        {
            GameplayManager.Instance.Parameters.IndexQuality = Qualities.Length - 1;
        }
        ui.QualityText.text = Qualities[GameplayManager.Instance.Parameters.IndexQuality];
    }

    public void ToggleFullScreen()
    {
        // Only the saved flag changes; the screen mode follows when Apply runs coChangeResolution.
        GameplayManager.Instance.Parameters.IsFullScreen = !GameplayManager.Instance.Parameters.IsFullScreen;
        ComputeFullScreenCheck();
    }

    public void ToggleSkipTravelAnimation()
    {
        GameplayManager.Instance.Parameters.SkipTravelAnimation = !GameplayManager.Instance.Parameters.SkipTravelAnimation;
        ComputeSkipTravelAnimation();
    }

    private void ComputeFullScreenCheck()
    {
        ui.FullScreenChek.color = GameplayManager.Instance.Parameters.IsFullScreen ? CheckOn : CheckOff;
    }

	private void ComputeSkipTravelAnimation()
	{
		ui.SkipTravelAnimationCheck.color = GameplayManager.Instance.Parameters.SkipTravelAnimation ? CheckOn : CheckOff;
	}
}
