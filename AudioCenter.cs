using UnityEngine;

/// <summary>
/// Plays the clips that the scene gives it, by name, through its AudioSource.
/// </summary>
public class AudioCenter : MonoBehaviour
{
    public static AudioCenter Instance;

    public AudioClip[] clips;

    private AudioSource source;

    void Awake()
    {
        Instance = this;
        source = GetComponent<AudioSource>();
    }

    public void playSound(string name)
    {
        source.PlayOneShot(System.Array.Find(clips, clip => clip.name == name));
    }

    public void playSoundOnOBJ(GameObject obj, string name, float volume)
    {
        AudioSource.PlayClipAtPoint(System.Array.Find(clips, clip => clip.name == name), obj.transform.position, volume);
    }
}
