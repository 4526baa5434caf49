/*
 * Three audio sources on this singleton's object play looped music, one-shot effects and guide
 * voices. On awake, each source takes its mute and volume from the properties backed by
 * PlayerPrefs. The setters write the preference and update the matching sources at once. Effects
 * and guide voices share one switch and one volume.
 */
using Common.Base;
using UnityEngine;

/// <summary>
/// The game's sound: background music (looped), sound effects and guide voices,
/// from Resources "Sounds/&lt;name&gt;"; the player's switches and volumes are kept in PlayerPrefs.
/// </summary>
public class AudioPlayer : MonoSingleton<AudioPlayer>
{
    private AudioSource mMusic;
    private AudioSource mSound;
    private AudioSource mGuide;

    protected override void OnSingletonAwake()
    {
        mMusic = gameObject.AddComponent<AudioSource>();
        mMusic.loop = true;
        mSound = gameObject.AddComponent<AudioSource>();
        mGuide = gameObject.AddComponent<AudioSource>();
        mMusic.mute = !EnableMusic;
        mMusic.volume = MusicVolume;
        mSound.mute = mGuide.mute = !EnableAudio;
        mSound.volume = mGuide.volume = AudioVolume;
    }

    public bool EnableMusic
    {
        // A missing key defaults to 1, so music is enabled on a fresh install.
        get { return PlayerPrefs.GetInt("EnableMusic", 1) == 1; }
        set { PlayerPrefs.SetInt("EnableMusic", value ? 1 : 0); mMusic.mute = !value; }
    }

    public bool EnableAudio
    {
        get { return PlayerPrefs.GetInt("EnableAudio", 1) == 1; }
        set { PlayerPrefs.SetInt("EnableAudio", value ? 1 : 0); mSound.mute = mGuide.mute = !value; }
    }

    public float MusicVolume
    {
        get { return PlayerPrefs.GetFloat("MusicVolume", 1f); }
        set { PlayerPrefs.SetFloat("MusicVolume", value); mMusic.volume = value; }
    }

    public float AudioVolume
    {
        get { return PlayerPrefs.GetFloat("AudioVolume", 1f); }
        set { PlayerPrefs.SetFloat("AudioVolume", value); mSound.volume = mGuide.volume = value; }
    }

    private static AudioClip Load(string name)
    {
        // Clips are loaded from the Resources path "Sounds/" plus the name, e.g. "click" loads
        // "Sounds/click".
        return ResourceLoader.LoadResource<AudioClip>("Sounds/" + name, null);
    }

    public void PlayMusic(string name)
    {
        mMusic.clip = Load(name);
        mMusic.Play();
    }

    public float GetBackAudioCurrentTime()
    {
        // The current playback position of the music source, in seconds.
        return mMusic.time;
    }

    public void PlayAudio(string name)
    {
        PlayAudio(Load(name));
    }

    public void PlayAudio(AudioClip clip)
    {
        if (clip != null)
        {
            // PlayOneShot lets several effects overlap on one source without stopping each other,
            // and a clip that failed to load is skipped.
            mSound.PlayOneShot(clip);
        }
    }

    public void PlayGuideAudio(string voice)
    {
        // Setting the clip and calling Play cuts off any voice still playing, so only one guide
        // voice sounds at a time.
        mGuide.clip = Load(voice);
        mGuide.Play();
    }
}
