using UnityEngine;

/// <summary>
/// Plays the game's sounds: each clip on an audio source of its own under this object.
/// </summary>
public class GameSoundManager : MonoBehaviour
{
    public AudioSource F_PlayNewAudioClip(AudioClip clip, bool loop)
    {
        GameObject sound = new GameObject(clip == null ? "Sound" : clip.name);
        sound.transform.parent = transform;
        AudioSource source = sound.AddComponent<AudioSource>();
        source.clip = clip;
        source.loop = loop;
        source.Play();
        return source;
    }

    public bool F_IsPlayingSoundEff(AudioClip clip)
    {
        foreach (AudioSource source in GetComponentsInChildren<AudioSource>())
        {
            if (source.clip == clip && source.isPlaying)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A sound of the game's own resources (path under Resources), null when there is none.
    /// </summary>
    public AudioClip F_GetResAudioClip(string path)
    {
        return Resources.Load(path, typeof(AudioClip)) as AudioClip;
    }
}
