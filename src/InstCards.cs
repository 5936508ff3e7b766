/*
 * Creates one image per non-start board cell. The first images take the player goal cards' sprites
 * and names, and the rest become transparent placeholders named "empty". The images are shuffled
 * and each is parented under a cell's "maze" tile. Inst must run after LevelGeneration has filled
 * allTiles and allPlayerCards and created the point cells.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InstCards : MonoBehaviour
{

    private LevelGeneration levelGeneration;

    public GameObject pref;
    public List<GameObject> list;

    /// <summary>
    /// These are incremented once per pass of the placement loop in SetPosition.
    /// </summary>
    private int empty_count = 0;
    private int cards_count = 0;

    /// <summary>
    /// These are counted in one pass over list, one per entry.
    /// </summary>
    int empty_count_in_list = 0;
    int cards_count_in_list = 0;

    void Start()
    {
    }

    public void Inst()
    {
        levelGeneration = GameObject.Find("MainCanvas").GetComponent<LevelGeneration>();
        CreateCards();
    }

    void CreateCards()
    {
        // This makes allTiles.Count - 5 objects: with 50 tiles that is 45, matching the 49 cells
        // minus the four start corners that SetPosition skips.
        for (int i = 0; i < levelGeneration.allTiles.Count - 5; i++)
        {
            GameObject b = Instantiate(
                pref,
                new Vector3(0, 0, -1),
                Quaternion.identity);
            list.Add(b);
            if (i < levelGeneration.allPlayerCards.Count)
            {
                b.GetComponent<Image>().sprite = levelGeneration.allPlayerCards[i].GetComponent<Image>().overrideSprite;
                b.name = levelGeneration.allPlayerCards[i].name;
                // With raycastTarget off, the card images do not catch clicks aimed at the tiles
                // below them.
                b.GetComponent<Image>().raycastTarget = false;
            }
            else
            {
                // A placeholder still fills a slot but is fully transparent.
                Color newColor = b.GetComponent<Image>().color;
                newColor.a = 0;
                b.GetComponent<Image>().color = newColor;
                b.name = "empty";
                b.GetComponent<Image>().raycastTarget = false;
            }
        }
        ShuffleCards();
        SetPosition();
    }

    private void ShuffleCards()
    {
        // Moves the head to a random position once per element; after the removal, Count + 1
        // positions are open, the list end included.
        System.Random rand = new System.Random();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject temp = list[0];
            list.RemoveAt(0);
            list.Insert(rand.Next(list.Count + 1), temp);
        }
    }

    /// <summary>
    /// Walks the board row by row (x is the column, y the row, cells are named point_y_x) and gives
    /// each non-start cell the next entry. For example, row 0 skips x 0, fills x 1–5 with entries
    /// 0–4, skips x 6, and then x 7 wraps to row 1, where x 0 takes entry 5.
    /// </summary>
    void SetPosition() {
        int i = 0;
        int x = 0;
        int y = 0;
        while (i < list.Count)
        {
            GameObject b = list[i];
            if (x != 7)
            {
                if (!levelGeneration.IsStart(x, y))
                {
                    b.GetComponent<RectTransform>().parent = GameObject.Find("point_" + y + "_" + x).GetComponent<RectTransform>().Find("maze");
                    b.GetComponent<RectTransform>().localScale = new Vector3(0.7f, 0.7f, 0.7f);
                    b.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, -1);
                    i++;
                    x++;
                }
                else { x++; }

            }
            else
            {
                // If the wrapped-to cell is a start cell, nothing is placed here; the next pass
                // sees x 0 again and skips it in the first branch.
                x = 0;
                y++;
                if (!levelGeneration.IsStart(x, y))
                {
                    b.GetComponent<RectTransform>().parent = GameObject.Find("point_" + y + "_" + x).GetComponent<RectTransform>().Find("maze");
                    b.GetComponent<RectTransform>().localScale = new Vector3(0.7f, 0.7f, 0.7f);
                    b.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, -1);
                    i++;
                    x++;
                }
            }
            if (b.name == "empty")
            {
                empty_count++;
            }
            else
            {
                cards_count++;
            }
        }
        for (int j = 0; j < list.Count; j++)
        {
            if (list[j].name == "empty")
            {
                empty_count_in_list++;
            }
            else
            {
                cards_count_in_list++;
            }
        }
    }
}
