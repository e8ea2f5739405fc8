using UnityEngine;

/// <summary>
/// Holds the scene's sounds, each an AudioSource with its clip, and plays them by the clip's name.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public AudioSource[] sounds;

    public void Play(string name)
    {
        AudioSource sound = Find(name);
        if (sound != null)
        {
            sound.Play();
        }
    }

    public void Play(string name, Vector3 position)
    {
        AudioSource sound = Find(name);
        if (sound != null)
        {
            AudioSource.PlayClipAtPoint(sound.clip, position);
        }
    }

    AudioSource Find(string name)
    {
        AudioSource sound = System.Array.Find(sounds, s => s.clip.name == name);
        if (sound == null)
        {
            Debug.LogWarning("Sound " + name + " not found");
        }
        return sound;
    }
}
