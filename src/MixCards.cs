using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A player's treasure cards: list[0] is the top card, the only one shown.
/// </summary>
public class MixCards : MonoBehaviour
{
    public List<GameObject> list;

    public void GetAllChildren()
    {
        System.Random rand = new System.Random();
        list = Enumerable.Range(0, transform.childCount).Select(i => transform.GetChild(i).gameObject).OrderBy(card => rand.Next()).ToList();
        for (int i = 0; i < list.Count; i++)
        {
            list[i].SetActive(i == 0);
        }
    }
}
