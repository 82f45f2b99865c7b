using UnityEngine;

/// <summary>
/// Background music and sound effects by name, with the two volumes the settings window edits.
/// No audio output here: it keeps the music that would play and the volumes, saved in PlayerPrefs.
/// </summary>
public class AudioController : SingletonMono<AudioController>
{
    private const string SOUND_VOLUME_KEY = "SOUND_VOLUME_KEY";
    private const string EFFECT_VOLUME_KEY = "EFFECT_VOLUME_KEY";

    // music and effect volumes (0-1)
    private float soundValue;
    private float effectValue;

    /// <summary>The music playing, or null when stopped.</summary>
    public string CurrentBGM { get; private set; }

    private void Awake()
    {
        soundValue = PlayerPrefs.GetFloat(SOUND_VOLUME_KEY, 1f);
        effectValue = PlayerPrefs.GetFloat(EFFECT_VOLUME_KEY, 1f);
    }

    public void BGMPlay(string name, float volume)
    {
        CurrentBGM = name;
    }

    public void BGMStop()
    {
        CurrentBGM = null;
    }

    public void SoundPlay(string name, float volume = 1f)
    {
    }

    public float GetSoundValue()
    {
        return soundValue;
    }

    public float GetEffectValue()
    {
        return effectValue;
    }

    /// <summary>
    /// Applies the music volume at once; save also writes it to PlayerPrefs.
    /// </summary>
    public void SetSoundValue(float value, bool save)
    {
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
        effectValue = Mathf.Clamp01(value);
        if (save)
        {
            PlayerPrefs.SetFloat(EFFECT_VOLUME_KEY, effectValue);
            PlayerPrefs.Save();
        }
    }
}
