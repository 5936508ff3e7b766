/*
 * Builds the board when the scene starts. It hides the card panels of absent players, sizes a 7×7
 * grid from the width of the "tiles" panel, fills allTiles with prefab references, shuffles them
 * and creates one cell per entry. Corner cells get coloured portals and, for listed players, their
 * pieces. The last entry becomes the free tile outside the board. Once the cells exist, dependent
 * setup runs in a fixed order: card decks, InstCards, MatrixGenerate's grid, then GameLogic.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelGeneration : MonoBehaviour
{
    public GameObject[] PlayersCards;
    public GameObject[] tiles;
    public GameObject cell;
    public GameObject[] portals;//0 - blue 1 - red 2 - green 3 - yellow
    public GameObject player;
    public Sprite[] images;
    public List<GameObject> allPlayerCards;
    public Sprite[] place;
    public Sprite[] arrow;
    public Sprite[] open_portals;
    private GameObject tile;
    private GameObject unit;

    /// <summary>
    /// Start adds 12 + 20 + 18 = 50 entries to allTiles: 49 for the board cells and one for the
    /// free tile.
    /// </summary>
    private const int cornerCount   = 20;
    private const int straightCount = 12;
    private const int forkCount     = 18;
    private const int itemsCount    = 24;

    [SerializeField]
    public List<GameObject> allTiles;

    public int[,] arr1, arr2, arr3, arr4, arr5, arr6, arr7;

    /// <summary>
    /// Pairs a prefab with the number of references to it that go into allTiles.
    /// </summary>
    private struct Tile
    {
        public GameObject pref; public int count;
        public Tile(GameObject obj, int c)
        {
            pref = obj; count = c;
        }
    }

    void Start()
    {
        InstPlayers();
        // This must run before CreateItems, which sizes and positions every cell from GridSize and
        // fieldSize.
        SetFieldSize();
        // Inst stores the free tile's slot in move_mazes, so move_mazes is fetched before
        // CreateItems.
        move_mazes = GameObject.Find("tiles").GetComponent<MoveMazes>();
        Tile tiles_s = new Tile(tiles[0], straightCount);
        Tile tiles_c = new Tile(tiles[1], cornerCount);
        Tile tiles_f = new Tile(tiles[2], forkCount);

        // AddTiles appends the same prefab reference count times; instances are only made later,
        // in Inst.
        AddTiles(tiles_s.pref, tiles_s.count);
        AddTiles(tiles_c.pref, tiles_c.count);
        AddTiles(tiles_f.pref, tiles_f.count);
        InitArr();
        MixList();
        CreateItems();
    }

    /// <summary>
    /// Sets seven 3×3 patterns of 0 and 1, each with 1 at the centre; arr1, for instance, is open
    /// along its middle row.
    /// </summary>
    public void InitArr() {
        arr1 = new int[3, 3] {
            { 0,0,0 },
            { 1,1,1 },
            { 0,0,0 }
        };
        arr2 = new int[3, 3] {
            { 0,1,0 },
            { 1,1,0 },
            { 0,0,0 }
        };
        arr3 = new int[3, 3] {
            { 0,1,0 },
            { 1,1,1 },
            { 0,0,0 }
        };
        arr4 = new int[3, 3] {
            { 0,0,0 },
            { 0,1,1 },
            { 0,1,0 }
        };
        arr5 = new int[3, 3] {
            { 0,0,0 },
            { 1,1,0 },
            { 0,1,0 }
        };
        arr6 = new int[3, 3] {
            { 0,1,0 },
            { 0,1,1 },
            { 0,0,0 }
        };
        arr7 = new int[3, 3] {
            { 0,1,0 },
            { 1,1,0 },
            { 0,0,0 }
        };
    }

    float fieldSize;
    float GridSize;
    float indent = 100;
    float x, y;

    private MoveMazes move_mazes;

    void InstPlayers() {
        // Green and yellow panels are hidden when those players are absent, while blue and red are
        // always kept. GameObject.Find skips inactive objects, so CreateItems later finds only the
        // visible panels.
        if (!PlayersList.Instance.playersList.Contains("green_player"))
        {
            GameObject.Find("green_card").SetActive(false);
        }
        if (!PlayersList.Instance.playersList.Contains("yellow_player"))
        {
            GameObject.Find("yellow_card").SetActive(false);
        }
    }
    void SetFieldSize() {
        RectTransform rt = GameObject.Find("tiles").GetComponent<RectTransform>();
        // For example, an 800-wide panel gives fieldSize 700 and cells 100 units square.
        fieldSize = rt.rect.width - indent;
        GridSize = fieldSize / 7;
        Debug.Log(GridSize);
    }

    void AddTiles(GameObject obj, int count) {
        for (int i = 0; i < count; i++)
        {
            allTiles.Add(obj);
        }
    }

    void MixList()
    {
        System.Random rand = new System.Random();
        // Takes the current head Count times and reinserts it at a random index from 0 to Count,
        // the end included.
        for (int i = 0; i < allTiles.Count; i++)
        {
            GameObject temp = allTiles[0];
            allTiles.RemoveAt(0);
            allTiles.Insert(rand.Next(allTiles.Count + 1), temp);
        }
    }

    /// <summary>
    /// Steps x across 0–6 and wraps to the next row. With 50 entries, indices 0–48 fill rows 0–6,
    /// and index 49 wraps to x 0, y 7. Entries 0, 6, 42 and 48 land on start corners, where portals
    /// are built instead, so those prefabs are never instantiated.
    /// </summary>
    void CreateItems() {
        int i = 0; int x = 0; int y = 0;
        while (i < allTiles.Count) {
            if (x != 7)
            {
                Inst(i, x, y);
            }
            else
            {
                x = 0; y++;
                Inst(i, x, y);
            }
            i++; x++;
        }
        GameObject.Find("blue_card").transform.Find("playerCards").gameObject.GetComponent<MixCards>().GetAllChildren();
        GameObject.Find("red_card").transform.Find("playerCards").gameObject.GetComponent<MixCards>().GetAllChildren();
        // The green and yellow decks are prepared only if InstPlayers left their panels active.
        if (GameObject.Find("green_card"))
        {
            GameObject.Find("green_card").transform.Find("playerCards").gameObject.GetComponent<MixCards>().GetAllChildren();
        }
        if (GameObject.Find("yellow_card"))
        {
            GameObject.Find("yellow_card").transform.Find("playerCards").gameObject.GetComponent<MixCards>().GetAllChildren();
        }

        // The order matters: InstCards needs allTiles and the cells, InitGlobalArr reads each
        // tile's arr set up in Inst, and GameLogicInit reads GlobalArray and the cards.
        GameObject.Find("MainCanvas").GetComponent<InstCards>().Inst();
        GameObject.Find("MainCanvas").GetComponent<MatrixGenerate>().InitGlobalArr();
        GameObject.Find("MainCanvas").GetComponent<GameLogic>().GameLogicInit();
    }

    /// <summary>
    /// Creates cell "point_y_x" under "tiles", positions it in the grid and gives it one child
    /// named "maze": a shuffled tile, or a portal on a start corner.
    /// </summary>
    void Inst(int i, int x, int y) {

        GameObject ob = Instantiate(
            cell,
            new Vector3(0, 0, 0),
            Quaternion.identity);
        ob.transform.parent = gameObject.GetComponent<RectTransform>().Find("tiles");
        ob.GetComponent<RectTransform>().sizeDelta = new Vector2(GridSize, GridSize);
        ob.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
        // With fieldSize 700 and GridSize 100, cell x 0, y 0 lands at (-300, 235): -350 + 0 + 50
        // and 350 - 0 + 50 - 165. Each step in x adds 100, and each step in y subtracts 100.
        ob.transform.localPosition = new Vector2(-fieldSize / 2 + GridSize * x + GridSize / 2, fieldSize / 2 - GridSize * y + GridSize / 2 - 165);
        ob.name = "point_" + y + "_" + x;

        if (!IsStart(x, y))
        {
            tile = Instantiate(allTiles[i],
                new Vector3(0, 0, -1),
                Quaternion.identity);
            tile.GetComponent<BoxCollider2D>().size = new Vector2(GridSize, GridSize);
            // Board tiles start with their collider off; only the free tile has it turned on,
            // further below.
            tile.GetComponent<MazeController>().colld.enabled = false;

        }
        else
        {
            // Blue at (0,0) and red at (6,0) always get a piece. Green at (0,6) and yellow at
            // (6,6) get one only if that player is listed; otherwise the portal keeps its prefab
            // sprite.
            if (x == 0 && y == 0)
            {
                tile = Instantiate(portals[0],
                    new Vector3(0, 0, -1),
                    Quaternion.identity);
                tile.transform.rotation = Quaternion.Euler(0f, 0f, 270f);
                tile.GetComponent<Image>().sprite = Resources.Load<Sprite>("Art/maze/blue_portal_open");

                GameObject u = Instantiate(
                player,
                new Vector3(0, 0, -3),
                Quaternion.identity);
                u.name = "blue_player";
                u.GetComponent<RectTransform>().parent = tile.GetComponent<RectTransform>();
                u.GetComponent<RectTransform>().sizeDelta = new Vector2(GridSize, GridSize);
                u.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                u.transform.localPosition = new Vector3(0, 0, 0); //<---- позиция! для портала
            }
            if (x == 0 && y == 6)
            {
                tile = Instantiate(portals[2],
                new Vector3(0, 0, -1),
                Quaternion.identity);
                tile.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                if (PlayersList.Instance.playersList.Contains("green_player"))
                {
                    tile.GetComponent<Image>().sprite = Resources.Load<Sprite>("Art/maze/green_portal_open");
                    GameObject u = Instantiate(
                    player,
                    new Vector3(0, 0, -3),
                    Quaternion.identity);
                    u.name = "green_player";
                    u.GetComponent<Image>().sprite = images[2];
                    u.GetComponent<RectTransform>().parent = tile.GetComponent<RectTransform>();
                    u.GetComponent<RectTransform>().sizeDelta = new Vector2(GridSize, GridSize);
                    u.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                    u.transform.localPosition = new Vector3(0, 0, 0); //<---- позиция! для портала
                }
            }
            if (x == 6 && y == 0)
            {
                tile = Instantiate(portals[1],
                    new Vector3(0, 0, -1),
                    Quaternion.identity);
                tile.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
                tile.GetComponent<Image>().sprite = Resources.Load<Sprite>("Art/maze/red_portal_open");
                GameObject u = Instantiate(
                player,
                new Vector3(0, 0, -3),
                Quaternion.identity);
                u.name = "red_player";
                u.GetComponent<Image>().sprite = images[1];
                u.GetComponent<RectTransform>().parent = tile.GetComponent<RectTransform>();
                u.GetComponent<RectTransform>().sizeDelta = new Vector2(GridSize, GridSize);
                u.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                u.transform.localPosition = new Vector3(0, 0, 0); //<---- позиция! для портала
            }
            if (x == 6 && y == 6)
            {
                tile = Instantiate(portals[3],
                new Vector3(0, 0, -1),
                Quaternion.identity);
                tile.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
                if (PlayersList.Instance.playersList.Contains("yellow_player"))
                {
                    tile.GetComponent<Image>().sprite = Resources.Load<Sprite>("Art/maze/yellow_portal_open");
                    GameObject u = Instantiate(
                    player,
                    new Vector3(0, 0, -3),
                    Quaternion.identity);
                    u.name = "yellow_player";
                    u.GetComponent<Image>().sprite = images[3];
                    u.GetComponent<RectTransform>().parent = tile.GetComponent<RectTransform>();
                    u.GetComponent<RectTransform>().sizeDelta = new Vector2(GridSize, GridSize);
                    u.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                    u.transform.localPosition = new Vector3(0, 0, 0); //<---- позиция! для портала
                }
            }
        }

        // Every tile is renamed "maze", so other code reaches it with Find("maze") from its cell.
        tile.name = "maze";
        tile.GetComponent<RectTransform>().parent = ob.GetComponent<RectTransform>();
        tile.GetComponent<RectTransform>().sizeDelta = new Vector2(GridSize, GridSize);
        tile.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        tile.transform.localPosition = new Vector3(0, 0, 0);
        // Portals keep the fixed rotation set above; other tiles get a random quarter turn.
        if (!IsStart(x, y))
        {
            int[] arr = new int[] { 0, 90, 180, 270 };
            tile.transform.eulerAngles = new Vector3(0, 0, arr[UnityEngine.Random.Range(0, 4)]);
        }

        // The last entry (index 49 of 50, in cell point_7_0) leaves its cell for the
        // "place_down_1" slot. It becomes GameLogic's free tile, draggable, pulsing and with its
        // collider on, and its cell is left with no maze child.
        if (i == allTiles.Count - 1)
        {
            tile.transform.parent = GameObject.Find("place_down_1").transform;
            tile.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, -1);
            move_mazes.currentPlace = GameObject.Find("place_down_1");
            GameObject.Find("MainCanvas").GetComponent<GameLogic>().freeMaze = tile.GetComponent<DragNDropObject>();
            GameObject.Find("MainCanvas").GetComponent<GameLogic>().freeMazeObj = tile;
            tile.GetComponent<MazeController>().drag.enabled = true;
            tile.GetComponent<MazeController>().StartPingPong();
            tile.GetComponent<MazeController>().colld.enabled = true;
            Debug.Log("drag.enabled = true;");
        }
        // This runs after the rotation is set, on every tile, including portals and the free tile.
        tile.GetComponent<MazeController>().InstLocalArr();
    }

    /// <summary>
    /// Returns true only for the four corners (0,0), (0,6), (6,0) and (6,6). These are where
    /// portals stand and where no shuffled tile or card is placed.
    /// </summary>
    public bool IsStart(int x, int y) {
        if ((x == 0 && y == 0) || (x == 0 && y == 6) || (x == 6 && y == 0) || (x == 6 && y == 6)) {
            return true;
        }
        return false;
    }    
}
