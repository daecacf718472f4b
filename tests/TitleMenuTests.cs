using UnityEngine;
using Xunit;

public class TitleMenuTests
{
    [Fact]
    public void StartLoadsParametersAndLanguagePlaysMusicShowsVersionAndContinueOnlyWithASave()
    {
        string data = Game.NewDataFolder();
        Host.Reset(data);
        PlayerPrefs.SetInt("Language", (int)Language.de);
        PlayerPrefs.SetFloat("MusicVolume", 0.5f);
        PlayerPrefs.Save();

        Game.Start(data: data);

        Parameters parameters = GameplayManager.Instance.Parameters;
        Assert.Equal(Language.de, parameters.Language);
        Assert.Equal(0.5f, parameters.MusicVolume);
        Assert.Equal("Fortsetzen", Game.Find<UnityEngine.UI.Text>("Label").text);
        Assert.Equal("TitleMusic", Audio.Instance.CurrentAudioSource.clip.name);
        Assert.True(Audio.Instance.CurrentAudioSource.isPlaying);
        Assert.Equal("Version : 1.0.0", MainMenu.Instance.ui.BuildNumber.text);
        Assert.False(MainMenu.Instance.ui.ContinueButtonPC.interactable);
        Assert.False(MainMenu.Instance.ui.ContinueButtonMobile.interactable);

        Game.Start(save: true);

        Assert.True(MainMenu.Instance.ui.ContinueButtonPC.interactable);
        Assert.True(MainMenu.Instance.ui.ContinueButtonMobile.interactable);
    }
}
