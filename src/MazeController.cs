using UnityEngine;

/// <summary>
/// A tile of the board or a portal: its collider, its drag and its 3x3 passage mask.
/// </summary>
public class MazeController : MonoBehaviour
{
    public BoxCollider2D colld;
    public DragNDropObject drag;
    /// <summary>
    /// Which of LevelGeneration's arr1..arr7 is the tile's mask at rotation 0.
    /// </summary>
    public int baseArr = 1;
    public int[,] arr;
    public bool pingPong;

    void Awake()
    {
        colld = GetComponent<BoxCollider2D>();
        drag = GetComponent<DragNDropObject>();
    }

    void Update()
    {
        if (pingPong)
        {
            float scale = 1 + Mathf.PingPong(Time.time, 0.1f);
            transform.localScale = new Vector3(scale, scale, scale);
        }
    }

    public void StartPingPong()
    {
        pingPong = true;
    }

    /// <summary>
    /// The base mask turned counter-clockwise a quarter per 90 degrees of z: each turn moves the
    /// right opening up.
    /// </summary>
    public void InstLocalArr()
    {
        LevelGeneration level = GameObject.Find("MainCanvas").GetComponent<LevelGeneration>();
        int[][,] masks = { level.arr1, level.arr2, level.arr3, level.arr4, level.arr5, level.arr6, level.arr7 };
        arr = (int[,])masks[baseArr - 1].Clone();
        for (int turn = 0; turn < Mathf.RoundToInt(transform.eulerAngles.z / 90f) % 4; turn++)
        {
            int[,] old = arr;
            arr = new int[3, 3];
            for (int k = 0; k < 3; k++)
            {
                for (int l = 0; l < 3; l++)
                {
                    arr[k, l] = old[l, 2 - k];
                }
            }
        }
    }
}
