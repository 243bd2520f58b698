using UnityEngine;

/// <summary>
/// Plays one music track at a time through AudioController, at the volume kept in LocalSettings.
/// The track stays current while paused (during a video ad), so it can be resumed.
/// </summary>
public class Music : ServiceSingleton<Music>
{
    /// <summary>
    /// The audio category music items belong to.
    /// </summary>
    const string Category = "Music";

    [Audio, SerializeField]
    string villageMusic;
    [Audio, SerializeField]
    string upgradeCollect;

    public string CurrentTrack { get; private set; }

    public bool IsPaused { get; private set; }

    public float Volume
    {
        get
        {
            return LocalSettings.Instance.MusicVolume;
        }
        // Stores first, then reapplies from LocalSettings, as Sound does.
        set
        {
            LocalSettings.Instance.MusicVolume = value;
            UpdateVolume();
        }
    }

    protected override void InitializeService()
    {
        LocalSettings.Instance.ListenForSettingsLoaded(UpdateVolume);
    }

    void UpdateVolume()
    {
        AudioController.SetCategoryVolume(Category, LocalSettings.Instance.MusicVolume);
    }

    public void PlayVillageMusic()
    {
        Play(villageMusic);
    }

    /// <summary>
    /// The collect tune replaces the track until another is played.
    /// </summary>
    public void PlayUpgradeCollect()
    {
        Play(upgradeCollect);
    }

    /// <summary>
    /// Playing the current track again keeps it going; a null or empty name only stops it.
    /// </summary>
    void Play(string track)
    {
        if (track == CurrentTrack && !IsPaused)
        {
            return;
        }
        if (!string.IsNullOrEmpty(CurrentTrack))
        {
            AudioController.Stop(CurrentTrack);
        }
        CurrentTrack = track;
        IsPaused = false;
        if (!string.IsNullOrEmpty(track))
        {
            AudioController.Play(track);
        }
    }

    public void PauseMusic()
    {
        if (IsPaused || string.IsNullOrEmpty(CurrentTrack))
        {
            return;
        }
        AudioController.Stop(CurrentTrack);
        IsPaused = true;
    }

    public void ResumeMusic()
    {
        if (!IsPaused)
        {
            return;
        }
        IsPaused = false;
        AudioController.Play(CurrentTrack);
    }
}
