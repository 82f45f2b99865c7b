using UnityEngine;

/// <summary>
/// Background music and sound effects by name, with the two volumes the settings window edits.
/// No audio output here: it keeps what would play and the volumes, saved in PlayerPrefs.
/// </summary>
public class AudioController : MonoBehaviour
{
    private const string SOUND_VOLUME_KEY = "SOUND_VOLUME_KEY";
    private const string EFFECT_VOLUME_KEY = "EFFECT_VOLUME_KEY";

    private static AudioController instance;

    /// <summary>
    /// The scene's controller, or a new one kept across scene loads when none exists.
    /// </summary>
    public static AudioController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (AudioController)FindObjectOfType(typeof(AudioController));
                if (instance == null)
                {
                    GameObject go = new GameObject("AudioController");
                    instance = go.AddComponent<AudioController>();
                    DontDestroyOnLoad(go);
                }
            }
            return instance;
        }
    }

    private bool volumeLoaded;
    // music volume (0-1)
    private float soundValue = 1f;
    // effect volume (0-1)
    private float effectValue = 1f;

    private float bgmVolume = 1f;

    public string CurrentBGM { get; private set; }
    public bool IsBGMPlaying { get; private set; }
    public string LastSound { get; private set; }

    /// <summary>
    /// The track's own volume times the music volume.
    /// </summary>
    public float BGMVolume
    {
        get { return bgmVolume * soundValue; }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        LoadVolume();
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    private void LoadVolume()
    {
        if (volumeLoaded)
        {
            return;
        }
        volumeLoaded = true;
        soundValue = PlayerPrefs.GetFloat(SOUND_VOLUME_KEY, 1f);
        effectValue = PlayerPrefs.GetFloat(EFFECT_VOLUME_KEY, 1f);
    }

    /// <summary>
    /// Starts a looping background track in place of the current one.
    /// </summary>
    public void BGMPlay(string name, float volume)
    {
        LoadVolume();
        CurrentBGM = name;
        bgmVolume = volume;
        IsBGMPlaying = true;
    }

    public void BGMStop()
    {
        IsBGMPlaying = false;
    }

    /// <summary>
    /// Plays a one-shot effect at volume times the effect volume.
    /// </summary>
    public void SoundPlay(string name, float volume = 1f)
    {
        LoadVolume();
        LastSound = name;
    }

    public float GetSoundValue()
    {
        LoadVolume();
        return soundValue;
    }

    public float GetEffectValue()
    {
        LoadVolume();
        return effectValue;
    }

    /// <summary>
    /// Applies the music volume at once; save also writes it to PlayerPrefs.
    /// </summary>
    public void SetSoundValue(float value, bool save)
    {
        LoadVolume();
        soundValue = Mathf.Clamp01(value);
        if (save)
        {
            PlayerPrefs.SetFloat(SOUND_VOLUME_KEY, soundValue);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Applies the effect volume at once; save also writes it to PlayerPrefs.
    /// </summary>
    public void SetEffectValue(float value, bool save)
    {
        LoadVolume();
        effectValue = Mathf.Clamp01(value);
        if (save)
        {
            PlayerPrefs.SetFloat(EFFECT_VOLUME_KEY, effectValue);
            PlayerPrefs.Save();
        }
    }
}
