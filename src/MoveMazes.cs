using UnityEngine;

/// <summary>
/// Moves the board's tiles; currentPlace is where the spare tile waits.
/// </summary>
public class MoveMazes : MonoBehaviour
{
    public GameObject currentPlace;
}
