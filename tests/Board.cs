using System.Linq;
using UnityEngine;
using Xunit;

// The scene is the engine's one global scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Board
{
    public static Transform Maze(int row, int column) => GameObject.Find("point_" + row + "_" + column).transform.Find("maze");

    public static MixCards Cards(string colour) => GameObject.Find(colour + "_card").transform.Find("playerCards").GetComponent<MixCards>();

    public static Transform TileWith(string treasure) =>
        Enumerable.Range(0, 49).Select(i => Maze(i / 7, i % 7)).First(maze => maze.Find(treasure) != null);

    /// <summary>Puts the current token on a tile, as a move would.</summary>
    public static void MoveToken(GameLogic logic, Transform maze)
    {
        logic.currentPlayer.transform.parent = maze;
        logic.SetCurrentCell();
    }
}
