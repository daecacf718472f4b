/*
 * Plays the intro movie full screen on a handheld, then restarts the title music and loads the
 * loading scene. The screen is kept awake, and the current music is stopped with a half-second
 * wait before the movie starts.
 */
using UnityEngine;
using System.Collections;

public class IntroSceneVideoMobile : MonoBehaviour
{
    public AudioClip TitleMusic;

    private void Start()
    {
        StartCoroutine(PlayMovie());
    }

    private IEnumerator PlayMovie()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Audio.Instance.StopMusic(0.5f);
        yield return new WaitForSeconds(0.5f);
        Handheld.PlayFullScreenMovie("OUTTHERE_OMEGA_INGAME_v2d_30ips_480.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        // LoadGame runs one second after the movie call returns; input cancels the movie.
        yield return new WaitForSeconds(1f);
        LoadGame();
    }

    public void LoadGame()
    {
        PlayMusic();
        Application.LoadLevel(Constant.LOADING_SCENE);
    }

    private void PlayMusic()
    {
        if (Audio.Instance != null)
        {
            Audio.Instance.PlayMusic(TitleMusic, 2f, true);
        }
    }
}
