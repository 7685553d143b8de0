using System;
using UnityEngine;

/// <summary>
/// Plays the one-shot sounds and the looping music. One FX setting, kept in PlayerPrefs, turns both
/// on or off; ContextMenu.UIFX shows it, dimmed when off.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioClip buttonClickSound, homeSound, starCollect, shootingSound, celebrate;
    public AudioSource soundSource, musicSource;
    const string FX_KEY = "FX";

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    bool IsFX()
    {
        // On until the player turns it off.
        return PlayerPrefs.GetInt(FX_KEY, 1) == 1;
    }

    public void PlaySound(AudioClip clip)
    {
        if (IsFX())
        {
            soundSource.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// Flips and saves the setting, then reports the new state.
    /// </summary>
    public void ToggleFX(Action<bool> isFX)
    {
        PlayerPrefs.SetInt(FX_KEY, IsFX() ? 0 : 1);
        ShowFX();
        isFX(IsFX());
    }

    /// <summary>
    /// Loops the clip; a clip already playing goes on undisturbed.
    /// </summary>
    public void PlayFX(AudioClip clip)
    {
        if (musicSource.isPlaying && musicSource.clip == clip)
            return;
        musicSource.clip = clip;
        musicSource.loop = true;
        musicSource.Play();
    }

    public void StopFX(AudioClip clip)
    {
        if (musicSource.clip == clip)
        {
            musicSource.Stop();
        }
    }

    /// <summary>
    /// Applies the saved setting to the music and to the FX button's look.
    /// </summary>
    public void CheckSound()
    {
        if (IsFX())
        {
            PlayFX(homeSound);
        }
        else
        {
            StopFX(homeSound);
        }
        ShowFX();
    }

    void ShowFX()
    {
        float look = IsFX() ? 1f : .4f;
        ContextMenu.Instance.UIFX.color = new Color(look, look, look, ContextMenu.Instance.UIFX.color.a);
    }
}
