/*
 * Assembles one 21×21 grid of 0/1 values from the 3×3 arr of each of the 7×7 tiles. GameLogic
 * reads this grid to decide where a piece may move, and the grid is also logged in blocks.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatrixGenerate : MonoBehaviour
{
    private const int row = 21;
    private int coll = 21;
    public int[,] GlobalArray;
    string s;
    Transform tiles;

    public void InitGlobalArr()
    {
        Debug.Log("InitGlobalArr() " + Time.time);
        GlobalArray = new int[row, coll];
        tiles = GameObject.Find("tiles").transform;
        GenerateArr();
        PrintGlobalArr();
    }
    public void GenerateArr()
    {
        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                for (int k = 0; k < 3; k++)
                {
                    for (int l = 0; l < 3; l++)
                    {
                        // Cell point_i_j fills rows i*3 to i*3+2 and columns j*3 to j*3+2. For
                        // example, [1,1] of point_2_3 goes to [7,10]. Every element is
                        // overwritten, so calling this again rebuilds the grid from the tiles'
                        // current arr.
                        GlobalArray[i * 3 + k, j * 3 + l] = tiles.Find("point_" + i + "_" + j).Find("maze").GetComponent<MazeController>().arr[k, l];
                    }
                }
            }
        }

    }

    void CheckCells() {

    }

    string PrintLocalArr(int[,] array)
    {
        string str = string.Empty;
        for (int j = 0; j < 3; j++)
        {
            for (int k = 0; k < 3; k++)
            {
                str = str + " " + array[j, k];
            }
            str = str + "\n";
        }
        return str;
    }

    /// <summary>
    /// Adds a blank line every 3 rows and a wider gap before every third column, so each tile's
    /// block stands apart in the log.
    /// </summary>
    public void PrintGlobalArr()
    {
        s = string.Empty;
        for (int i = 0; i < row; i++)
        {
            if (i % 3 == 0)
            {
                s = s + "\n";
            }
            for (int j = 0; j < coll; j++)
            {
                if (j % 3 == 0 && j != 0)
                {
                    s = s + "     " + GlobalArray[i, j];
                }
                else
                {
                    s = s + " " + GlobalArray[i, j];
                }
            }
            s = s + "\n";
        }
        Debug.Log(s);
    }
}
