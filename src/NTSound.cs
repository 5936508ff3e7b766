using UnityEngine;

/// <summary>
/// A sound of the scene, named after its object; volume is the sound settings' 0..1 level.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class NTSound : MonoBehaviour
{
    public static float volume = 1f;

    public AudioClip clip;

    public static NTSound GetSound(string name)
    {
        return GameObject.Find(name).GetComponent<NTSound>();
    }

    public void PlayOneShot()
    {
        GetComponent<AudioSource>().PlayOneShot(clip, volume);
    }
}
