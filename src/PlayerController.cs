using UnityEngine;

/// <summary>
/// A player's token.
/// </summary>
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Stops the token's pulse: its scale goes back to normal.
    /// </summary>
    public void RemovePingPong()
    {
        transform.localScale = new Vector3(1, 1, 1);
    }
}
