using UnityEngine;

/// <summary>
/// Plays clips from Resources by name on its AudioSource.
/// </summary>
public class static_audiomanager : MonoBehaviour
{
    static static_audiomanager _instance;
    AudioSource source;

    public static static_audiomanager getInstance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
        source = GetComponent<AudioSource>();
    }

    public void PlayAudio(string clipName)
    {
        source.clip = Resources.Load<AudioClip>(clipName);
        source.Play();
    }
}
