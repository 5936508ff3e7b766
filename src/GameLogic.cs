/*
 * Runs the turn loop on the 7×7 board. It finds the current piece's cell, uses MatrixGenerate's
 * 21×21 grid to work out which neighbour cells the piece can step to, checks for the player's
 * current goal card on the reached cell, and passes the turn on. GameLogicInit needs the cells,
 * cards and GlobalArray to exist already, because it reads all three. Cell names "point_a_b" carry
 * the coordinates that SetCurrentCell parses into cur_x and cur_y.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameLogic : MonoBehaviour
{
    public List<string> allPlayers;
    public GameObject currentPlayer; public int CurrentPlayerIndex;
    public GameObject currentCell; public List<GameObject> adjacentCells;
    public List<string> adjacentPoints;
    /// <summary>
    /// These bounds are tested before GlobalArray is indexed, so a read at x - 2 or x + 2 never
    /// falls outside the 21×21 array.
    /// </summary>
    private int min_x; private int max_x;
    private int min_y; private int max_y;
    /// <summary>
    /// cur_x is the first number in the cell name and cur_y the second; in LevelGeneration's naming
    /// these are the row and the column.
    /// </summary>
    public int cur_x; public int cur_y;
    public bool waitingMove;
    public bool waitingMoveMaze = true;
    private MatrixGenerate matrix; private LevelGeneration levelGeneration;
    // UI
    public Button nextPLayer;

    public DragNDropObject freeMaze; public GameObject freeMazeObj;

    public GameObject currentBonus;

    public void GameLogicInit()
    {
        matrix = GameObject.Find("MainCanvas").GetComponent<MatrixGenerate>();
        levelGeneration = GameObject.Find("MainCanvas").GetComponent<LevelGeneration>();
        min_x = 0; min_y = 0; max_x = 6; max_y = 6;
        // This shares the PlayersList list, so the turn order is that list's order, and its first
        // name starts.
        allPlayers = PlayersList.Instance.playersList;
        currentPlayer = GameObject.Find(allPlayers[0]);

        // The colour prefix before the first underscore ("blue" from "blue_player") selects the
        // "blue_card" panel; list[0] of its MixCards is the card being sought.
        string[] s = currentPlayer.name.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries);
        currentBonus = GameObject.Find(s[0] + "_card").transform.Find("playerCards").GetComponent<MixCards>().list[0];
        SetCurrentCell();
        SetColor();
        SetAdjacentCell();
    }
    public void checkBonus()
    {
        string[] s = currentPlayer.name.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries);
        Transform maze = currentCell.transform.Find("maze");
        currentBonus = GameObject.Find(s[0] + "_card").transform.Find("playerCards").GetComponent<MixCards>().list[0];
        Debug.Log(currentCell.name);
        Debug.Log(currentBonus.name);
        // A goal is reached when the cell's tile has a child with the card's name, which is how
        // InstCards names the card images it parents under each tile.
        if (maze.Find(currentBonus.name))
        {
            Debug.Log("FOUND BONUS");
            // The indicator is chosen by the count before removal: with 5 cards left, progress_5
            // is switched off and 4 remain.
            GameObject.Find(s[0] + "_card").transform.Find("progress_"+ GameObject.Find(s[0] + "_card").transform.Find("playerCards").GetComponent<MixCards>().list.Count).transform.Find("progress_on").gameObject.SetActive(false);
            Destroy(maze.Find(currentBonus.name).gameObject);
            Destroy(currentBonus);
            // Removing the head makes the next card list[0]; when none remain, the game finishes
            // instead.
            GameObject.Find(s[0] + "_card").transform.Find("playerCards").GetComponent<MixCards>().list.RemoveAt(0);
            Debug.Log(GameObject.Find(s[0] + "_card").transform.Find("playerCards").GetComponent<MixCards>().list.Count);
            if (GameObject.Find(s[0] + "_card").transform.Find("playerCards").GetComponent<MixCards>().list.Count>0)
            {
                Debug.Log("!");
                currentBonus = GameObject.Find(s[0] + "_card").transform.Find("playerCards").GetComponent<MixCards>().list[0];
                currentBonus.SetActive(true);
            }
            else
            {
                Game.instance.InvokeFinish(0f, true);
            }
            NTSound.GetSound("TakeBonus").PlayOneShot();
        }
    }
    /// <summary>
    /// Maps the player name to a sprite index (blue 0, red 1, green 2, yellow 3; any other name
    /// keeps 0). Every "place"-tagged object and its arrow child are then reskinned with that
    /// player's sprites.
    /// </summary>
    void SetColor()
    {
        int index = 0;
        switch (currentPlayer.name)
        {
            case "blue_player":
                index = 0; break;
            case "red_player":
                index = 1; break;
            case "green_player":
                index = 2; break;
            case "yellow_player":
                index = 3; break;
        }
        foreach (GameObject place in GameObject.FindGameObjectsWithTag("place"))
        {
            //поменять местами картинку на спрайт игрока
            place.GetComponent<Image>().sprite = levelGeneration.place[index];
            place.transform.Find("arrow").GetComponent<Image>().sprite = levelGeneration.arrow[index];
        }
    }

    /// <summary>
    /// Adds each orthogonal neighbour that can be reached: the edge element of the current tile and
    /// the facing edge element of the neighbour must both be 1. Results are appended to
    /// adjacentCells and adjacentPoints; the lists are not cleared here.
    /// </summary>
    public void SetAdjacentCell()
    {
        SetCurrentCell();

        // This is the tile's centre in GlobalArray. For example, cur_x 2 and cur_y 3 give (7,10),
        // and the upward test then reads [6,10] in this tile and [5,10] in the tile above.
        int x = cur_x * 3 + 1;
        int y = cur_y * 3 + 1;
        //находим НЕ-ВЫХОДЫ ИЗ ПОЛЬЗОВАТЕЛЬСКОГО ПОЛЯ
        if (
            cur_x != min_x
            && matrix.GlobalArray[x - 1, y] == 1
            && matrix.GlobalArray[x - 2, y] == 1)
        {
            adjacentCells.Add(GameObject.Find("point_" + (cur_x - 1) + "_" + cur_y).transform.Find("maze").gameObject);
        }

        if (cur_y != max_y
           && matrix.GlobalArray[x, y + 1] == 1
           && matrix.GlobalArray[x, y + 2] == 1)
        {
            adjacentCells.Add(GameObject.Find("point_" + cur_x + "_" + (cur_y + 1)).transform.Find("maze").gameObject);

        }
        if (cur_y != min_y
           && matrix.GlobalArray[x, y - 1] == 1
           && matrix.GlobalArray[x, y - 2] == 1)
        {
            adjacentCells.Add(GameObject.Find("point_" + cur_x + "_" + (cur_y - 1)).transform.Find("maze").gameObject);
        }
        if (cur_x != max_x
           && matrix.GlobalArray[x + 1, y] == 1
           && matrix.GlobalArray[x + 2, y] == 1)
        {
            adjacentCells.Add(GameObject.Find("point_" + (cur_x + 1) + "_" + cur_y).transform.Find("maze").gameObject);
        }
        foreach (GameObject cell in adjacentCells)
        {
            // The lists hold the "maze" children, so each parent cell name is recorded as well.
            adjacentPoints.Add(cell.transform.parent.name);
        }

        GameObject.Find("MainCanvas").GetComponent<MatrixGenerate>().PrintGlobalArr();
    }

    /// <summary>
    /// The piece sits under a tile named "maze", which sits under its "point_a_b" cell, so two
    /// parents up is the cell. Making it the last sibling draws it above the other cells. The name
    /// must split into three parts with numbers in the second and third.
    /// </summary>
    public void SetCurrentCell()
    {
        currentCell = currentPlayer.transform.parent.parent.gameObject;
        currentCell.GetComponent<RectTransform>().SetAsLastSibling();

        string[] s = currentCell.name.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries);
        cur_x = System.Convert.ToInt32(s[1]);
        cur_y = System.Convert.ToInt32(s[2]);
    }

    /// <summary>
    /// Disables clicks, listeners and ping-pong on the outgoing piece. The index then advances and
    /// wraps, so with 3 players 2 becomes 0. The next turn restarts in the tile-shifting phase,
    /// with the free tile draggable and pulsing again.
    /// </summary>
    void SetCurrentPlayer()
    {
        currentPlayer.GetComponent<Image>().raycastTarget = false;
        currentPlayer.GetComponent<Button>().interactable = false;
        currentPlayer.GetComponent<PlayerController>().RemovePingPong();
        currentPlayer.GetComponent<Button>().onClick.RemoveAllListeners();



        CurrentPlayerIndex++;
        Debug.Log(CurrentPlayerIndex);
        Debug.Log(allPlayers.Count);
        if (CurrentPlayerIndex == allPlayers.Count)
        {
            Debug.Log("К нулевому индексу");
            CurrentPlayerIndex = 0;
        }

        currentPlayer = GameObject.Find(allPlayers[CurrentPlayerIndex]);
        SetColor();
        SetCurrentCell();
        waitingMove = false;
        waitingMoveMaze = true;
        freeMaze.enabled = true;
        freeMazeObj.GetComponent<MazeController>().StartPingPong();
    }

    void SetItemsList()
    {

    }

    public void ToNextPlayer()
    {
        SetCurrentPlayer();
    }
}
