using UnityEngine;

/// <summary>
/// Sound effects, at the saved sound settings. The maintenance sounds loop until StopSound; the others
/// play once.
/// </summary>
public class SoundReference : MonoBehaviour
{
    public static SoundReference Instance;

    public AudioSource AudioSource;
    public AudioClip ButtonPush;
    public AudioClip Dismontle;
    public AudioClip Fuel;
    public AudioClip Oxygen;
    public AudioClip Hull;

    private void OnEnable()
    {
        Instance = this;
    }

    public void PlayButtonPush()
    {
        FollowParameters();
        AudioSource.PlayOneShot(ButtonPush);
    }

    public void PlayDismontle()
    {
        FollowParameters();
        AudioSource.PlayOneShot(Dismontle);
    }

    public void PlayFuel()
    {
        PlayLoop(Fuel);
    }

    public void PlayOxygen()
    {
        PlayLoop(Oxygen);
    }

    public void PlayHull()
    {
        PlayLoop(Hull);
    }

    public void StopSound()
    {
        AudioSource.Stop();
        AudioSource.loop = false;
    }

    private void PlayLoop(AudioClip clip)
    {
        FollowParameters();
        AudioSource.clip = clip;
        AudioSource.loop = true;
        AudioSource.Play();
    }

    /// <summary>
    /// Plays at Parameters.SoundVolume, muted unless SoundState, as Audio does for the music.
    /// </summary>
    private void FollowParameters()
    {
        Parameters parameters = GameplayManager.Instance.Parameters;
        AudioSource.volume = parameters.SoundVolume;
        AudioSource.mute = !parameters.SoundState;
    }
}
