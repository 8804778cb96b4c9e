/*
 * Loads each sound effect clip from Resources by path and plays it on one shared AudioSource,
 * created on first use. Starting a new effect replaces whatever clip that source was playing.
 */
using UnityEngine;

/// <summary>
/// Plays sound effects from Resources through one audio source kept across scenes.
/// </summary>
public class SoundTool
{
    private static readonly SoundTool _inst = new SoundTool();

    private AudioSource _source;

    public static SoundTool inst
    {
        get { return _inst; }
    }

    /// <summary>
    /// The source is built on first use on an object marked DontDestroyOnLoad. Unity's == null also
    /// holds for a destroyed object, so this check rebuilds the source after destruction.
    /// </summary>
    public AudioSource source
    {
        get
        {
            if (_source == null)
            {
                GameObject go = new GameObject("SoundTool");
                Object.DontDestroyOnLoad(go);
                _source = go.AddComponent<AudioSource>();
            }
            return _source;
        }
    }

    public void PlaySoundEffect(string path)
    {
        AudioClip clip = Resources.Load<AudioClip>(path);
        // A missing clip only logs an error and leaves the current sound playing.
        if (clip == null)
        {
            Debug.LogError("un find sound @" + path);
            return;
        }
        source.clip = clip;
        source.Play();
    }
}
