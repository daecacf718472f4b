/*
 * Seeds stored preferences in a fresh data folder and starts the menu, checking that language,
 * volumes and mute state are read back, title music plays, the version shows, and Continue stays
 * disabled until a save exists.
 */
using UnityEngine;
using Xunit;

public class TitleMenuTests
{
    [Fact]
    public void StartLoadsParametersAndLanguagePlaysMusicShowsVersionAndContinueOnlyWithASave()
    {
        string data = Game.NewDataFolder();
        // Preferences are written after Host.Reset points at the new folder, so Game.Start with
        // the same folder reads them back.
        Host.Reset(data);
        PlayerPrefs.SetInt("Language", (int)Language.de);
        PlayerPrefs.SetFloat("MusicVolume", 0.5f);
        PlayerPrefs.SetFloat("SoundVolume", 0.4f);
        // SoundState 0 leaves the sound source muted, which shows once a button push plays a
        // sound.
        PlayerPrefs.SetInt("SoundState", 0);
        PlayerPrefs.Save();

        Game.Start(data: data);

        Parameters parameters = GameplayManager.Instance.Parameters;
        Assert.Equal(Language.de, parameters.Language);
        Assert.Equal(0.5f, parameters.MusicVolume);
        Assert.Equal("Fortsetzen", Game.Find<UnityEngine.UI.Text>("Label").text);
        Assert.Equal("TitleMusic", Audio.Instance.CurrentAudioSource.clip.name);
        Assert.True(Audio.Instance.CurrentAudioSource.isPlaying);
        SoundReference.Instance.PlayButtonPush();
        Assert.Equal(0.4f, SoundReference.Instance.AudioSource.volume);
        Assert.True(SoundReference.Instance.AudioSource.mute);
        Assert.Equal("Version : 1.0.0", MainMenu.Instance.ui.BuildNumber.text);
        Assert.False(MainMenu.Instance.ui.ContinueButtonPC.interactable);
        Assert.False(MainMenu.Instance.ui.ContinueButtonMobile.interactable);

        // Restarting with a save enables both Continue buttons.
        Game.Start(save: true);

        Assert.True(MainMenu.Instance.ui.ContinueButtonPC.interactable);
        Assert.True(MainMenu.Instance.ui.ContinueButtonMobile.interactable);
    }
}
