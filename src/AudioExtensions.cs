using UnityEngine;

/// <summary>
/// Plays a named sound through the AudioManager on the object tagged "AudioM".
/// </summary>
public static class AudioExtensions
{
    public static void PlayAudio(this GameObject gameObject, string name)
    {
        GameObject.FindGameObjectWithTag("AudioM").GetComponent<AudioManager>().Play(name);
    }

    public static void PlayAudio(this GameObject gameObject, string name, Transform at)
    {
        GameObject.FindGameObjectWithTag("AudioM").GetComponent<AudioManager>().Play(name, at.position);
    }
}
