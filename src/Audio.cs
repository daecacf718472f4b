using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the music. Each PlayMusic or StopMusic call makes the fade running before it quit.
/// </summary>
public class Audio : MonoBehaviour
{
    public static Audio Instance;

    public AudioSource CurrentAudioSource;

    private int _fadeId;

    private void OnEnable()
    {
        Instance = this;
    }

    /// <summary>
    /// Plays at Parameters.MusicVolume, muted unless MusicState, fading in over fadeTime seconds.
    /// </summary>
    public void PlayMusic(AudioClip clip, float fadeTime, bool loop)
    {
        int fadeId = ++_fadeId;
        Parameters parameters = GameplayManager.Instance.Parameters;
        CurrentAudioSource.clip = clip;
        CurrentAudioSource.loop = loop;
        CurrentAudioSource.mute = !parameters.MusicState;
        CurrentAudioSource.volume = fadeTime > 0 ? 0f : parameters.MusicVolume;
        CurrentAudioSource.Play();
        if (fadeTime > 0)
        {
            StartCoroutine(FadeIn(fadeId, fadeTime));
        }
    }

    /// <summary>
    /// Fades out over fadeTime seconds, then stops; 0 stops at once.
    /// </summary>
    public void StopMusic(float fadeTime = 0)
    {
        int fadeId = ++_fadeId;
        if (fadeTime <= 0)
        {
            CurrentAudioSource.Stop();
            return;
        }
        StartCoroutine(FadeOut(fadeId, fadeTime));
    }

    private IEnumerator FadeIn(int fadeId, float fadeTime)
    {
        float elapsed = 0f;
        while (fadeId == _fadeId)
        {
            float progress = Mathf.Clamp01(elapsed / fadeTime);
            // Read each frame, so a volume changed during the fade is followed.
            CurrentAudioSource.volume = GameplayManager.Instance.Parameters.MusicVolume * progress;
            if (progress >= 1f)
            {
                yield break;
            }
            yield return null;
            elapsed += Time.deltaTime;
        }
    }

    private IEnumerator FadeOut(int fadeId, float fadeTime)
    {
        float startVolume = CurrentAudioSource.volume;
        float elapsed = 0f;
        while (fadeId == _fadeId)
        {
            float progress = Mathf.Clamp01(elapsed / fadeTime);
            CurrentAudioSource.volume = startVolume * (1f - progress);
            if (progress >= 1f)
            {
                CurrentAudioSource.Stop();
                yield break;
            }
            yield return null;
            elapsed += Time.deltaTime;
        }
    }
}
