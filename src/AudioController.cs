/*
 * Plays looping background music and one-shot sound effects through two separate AudioSources, and
 * keeps their mute flags in step with the PlayerData held by DataManager. Init runs from Start and
 * reads the saved mute settings. Until Start has run, playerData is null, so the mute setters and
 * getters need Start to have run first.
 */
using UnityEngine;

public class AudioController : Singleton<AudioController>
{
    [SerializeField]
    private AudioSource musicSource;
    [SerializeField]
    private AudioSource sfxSource;

    public AudioClip uiClick;
    public AudioClip victorySound, loseSound;

    private PlayerData playerData;

    private void Start()
    {
        Init();
    }

    private void Init()
    {
        playerData = DataManager.Instance.playerData;

        musicSource.mute = playerData.MusicOff;
        sfxSource.mute = playerData.SoundOff;
        musicSource.loop = true;
        sfxSource.loop = false;
    }

    public void PlayMusic(AudioClip clip, bool isLoop = true, float volume = 1.0f)
    {
        if (clip == null) return;

        // A new clip stops the source before the swap. The same clip leaves playback untouched, so
        // repeated calls do not restart the track.
        if (musicSource.clip!=clip)
        {
            musicSource.Stop();
            musicSource.clip = clip;
        }

        if (Mathf.Abs(musicSource.volume-volume)>Mathf.Epsilon)
        {
            musicSource.volume = volume;
        }

        musicSource.loop = isLoop;

        // Playback starts only when the source is idle, so a track that is already playing keeps
        // its position.
        if (!musicSource.isPlaying)
        {
            musicSource.Play();
        }
    }

    public void StopMusic()
    {
        if (musicSource.clip != null)
        {
            musicSource.clip = null;
        }
        musicSource.Stop();
    }

    public void PlaySFX(AudioClip clip, float volume = 1.0f)
    {
        if (clip == null) return;

        if (sfxSource.volume!=volume)
        {
            sfxSource.volume = volume;
        }

        // PlayOneShot lets several effects overlap on the one source, all at the source volume set
        // above.
        sfxSource.PlayOneShot(clip);
    }

    public void SetSfxOff(bool value)
    {
        sfxSource.mute = value;
        // Writes through to the shared PlayerData, so GetSoundOff returns the new value straight
        // away.
        playerData.SoundOff = value;
    }

    public void SetMusicOff(bool value)
    {
        musicSource.mute = value;
        playerData.MusicOff = value;
    }

    public bool GetMusicOff()
    {
        return playerData.MusicOff;
    }

    public bool GetSoundOff()
    {
        return playerData.SoundOff;
    }
}
