using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chosen players' token names, such as "blue_player", in turn order.
/// </summary>
public class PlayersList : MonoBehaviour
{
    public static PlayersList Instance;

    public List<string> playersList;

    void Awake()
    {
        Instance = this;
    }
}
