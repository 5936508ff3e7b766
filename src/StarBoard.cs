using UnityEngine;

/// <summary>
/// The stars on StarFinishPopup.
/// </summary>
public class StarBoard : MonoBehaviour
{
}
