using UnityEngine;

/// <summary>
/// Lets the spare tile be dragged while enabled.
/// </summary>
public class DragNDropObject : MonoBehaviour
{
}
