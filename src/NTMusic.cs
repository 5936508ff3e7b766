using UnityEngine;

/// <summary>
/// The music; volume is the sound settings' 0..1 level.
/// </summary>
public class NTMusic : MonoBehaviour
{
    public static float volume = 1f;
}
