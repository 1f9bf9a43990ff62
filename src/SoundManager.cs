using UnityEngine;

/// <summary>
/// Plays the scene's clips by name: music loops on one source, sounds play once on the other.
/// </summary>
public class SoundManager : MonoBehaviour
{
    private static SoundManager s_Instance;

    public AudioClip[] clips;
    public AudioSource musicSource;
    public AudioSource soundSource;

    void Awake()
    {
        s_Instance = this;
    }

    static AudioClip GetClip(string name)
    {
        return System.Array.Find(s_Instance.clips, clip => clip.name == name);
    }

    public static void PlayMusic(string name)
    {
        s_Instance.musicSource.clip = GetClip(name);
        s_Instance.musicSource.loop = true;
        s_Instance.musicSource.Play();
    }

    public static void PlaySound(string name)
    {
        s_Instance.soundSource.PlayOneShot(GetClip(name));
    }
}
