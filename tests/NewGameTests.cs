/*
 * Checks the board a new game lays out and the passages between its tiles. Each test builds a
 * fresh scene, runs one engine frame, then reads the scene through Board and the components on
 * each tile. The first test checks, for 2 and 4 players, that treasures, empty slots, portals,
 * tokens and card panels are placed and that the first turn is set up. The second test checks each
 * tile's 3×3 passage grid against the board-wide grid and against the neighbours GameLogic
 * reports.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NewGameTests
{
    [Theory]
    [InlineData(2)]
    [InlineData(4)]
    public void StartSetsUpTheBoardForThePlayingColours(int players)
    {
        // Only the first `players` colours of SceneBuilder.Colours take part; with 2, the last two
        // corners stay closed.
        SceneBuilder scene = new SceneBuilder(SceneBuilder.Colours.Take(players));
        Engine.Frame(0);

        List<string> slots = new List<string>();
        for (int row = 0; row < 7; row++)
        {
            for (int column = 0; column < 7; column++)
            {
                Transform maze = Board.Maze(row, column);
                // Start cells are left out here because the corners are checked below.
                if (!scene.level.IsStart(column, row))
                {
                    Assert.Equal(1, maze.childCount);
                    GameObject slot = maze.GetChild(0).gameObject;
                    slots.Add(slot.name);
                    Image image = slot.GetComponent<Image>();
                    // An empty slot is fully transparent with no sprite, while a treasure is
                    // opaque and its sprite carries the slot's name.
                    Assert.Equal(slot.name == "empty" ? 0 : 1, image.color.a);
                    Assert.Equal(slot.name == "empty" ? null : slot.name, image.sprite?.name);
                }
            }
        }
        // Both sides are sorted, so this holds only if every card name appears exactly once among
        // the non-empty slots.
        Assert.Equal(scene.level.allPlayerCards.Select(c => c.name).OrderBy(n => n), slots.Where(n => n != "empty").OrderBy(n => n));
        Assert.Equal(21, slots.Count(n => n == "empty"));

        // Corner i belongs to Colours[i], so Colours[0] starts at point_0_0.
        string[] corners = { "point_0_0", "point_0_6", "point_6_0", "point_6_6" };
        for (int i = 0; i < 4; i++)
        {
            string colour = SceneBuilder.Colours[i];
            bool plays = i < players;
            Transform portal = GameObject.Find(corners[i]).transform.Find("maze");
            // A corner that no one plays has no portal sprite and no token, and its colour's card
            // panel cannot be found.
            Assert.Equal(plays ? colour + "_portal_open" : null, portal.GetComponent<Image>().sprite?.name);
            Assert.Equal(plays, portal.Find(colour + "_player") != null);
            Assert.Equal(plays, GameObject.Find(colour + "_card") != null);
        }

        GameLogic logic = scene.logic;
        Assert.Same(GameObject.Find("place_down_1").transform.Find("maze").gameObject, logic.freeMazeObj);
        Assert.True(logic.freeMaze.enabled);
        // Dragging the centre tile is switched off.
        Assert.False(Board.Maze(3, 3).GetComponent<DragNDropObject>().enabled);
        Assert.Equal("blue_player", logic.currentPlayer.name);
        Assert.Equal("point_0_0", logic.currentCell.name);
        MixCards cards = Board.Cards("blue");
        Assert.Same(cards.list[0], logic.currentBonus);
        // Of the six cards, only the top one, which is also the current bonus, is shown.
        Assert.Equal(new[] { true, false, false, false, false, false }, cards.list.Select(c => c.activeSelf));
    }

    [Fact]
    public void PassagesFollowTheRotationsAndJoinOpenNeighbours()
    {
        SceneBuilder scene = new SceneBuilder(new[] { "green", "yellow" });
        Engine.Frame(0);

        // Each portal opens toward the board.
        Assert.Equal(new[,] { { 0, 0, 0 }, { 0, 1, 1 }, { 0, 1, 0 } }, Board.Maze(0, 0).GetComponent<MazeController>().arr);
        Assert.Equal(new[,] { { 0, 0, 0 }, { 1, 1, 0 }, { 0, 1, 0 } }, Board.Maze(0, 6).GetComponent<MazeController>().arr);
        Assert.Equal(new[,] { { 0, 1, 0 }, { 0, 1, 1 }, { 0, 0, 0 } }, Board.Maze(6, 0).GetComponent<MazeController>().arr);
        Assert.Equal(new[,] { { 0, 1, 0 }, { 1, 1, 0 }, { 0, 0, 0 } }, Board.Maze(6, 6).GetComponent<MazeController>().arr);

        GameLogic logic = scene.logic;
        // The global grid is 21×21, with 3 cells per tile on each axis: cell (k, l) of tile (row,
        // column) sits at (row*3+k, column*3+l). For tile (2, 4), cell (1, 1) is global (7, 13).
        int[,] global = scene.canvas.GetComponent<MatrixGenerate>().GlobalArray;
        // up, down, left, right: the row and column step, then the tile's opening toward it.
        int[][] sides = { new[] { -1, 0, 0, 1 }, new[] { 1, 0, 2, 1 }, new[] { 0, -1, 1, 0 }, new[] { 0, 1, 1, 2 } };
        for (int row = 0; row < 7; row++)
        {
            for (int column = 0; column < 7; column++)
            {
                int[,] arr = Board.Maze(row, column).GetComponent<MazeController>().arr;
                for (int k = 0; k < 3; k++)
                {
                    for (int l = 0; l < 3; l++)
                    {
                        Assert.Equal(arr[k, l], global[row * 3 + k, column * 3 + l]);
                    }
                }
                List<string> expected = new List<string>();
                foreach (int[] s in sides)
                {
                    int r = row + s[0], c = column + s[1];
                    // A passage needs this tile's opening on that side and the neighbour's opening
                    // on the facing side, the mirrored cell (2-k, 2-l). Going up checks own (0, 1)
                    // against the neighbour's (2, 1).
                    if (r >= 0 && r < 7 && c >= 0 && c < 7 && arr[s[2], s[3]] == 1
                        && Board.Maze(r, c).GetComponent<MazeController>().arr[2 - s[2], 2 - s[3]] == 1)
                    {
                        expected.Add("point_" + r + "_" + c);
                    }
                }
                Board.MoveToken(logic, Board.Maze(row, column));
                // Both lists are emptied so that only this tile's neighbours are compared.
                logic.adjacentCells.Clear();
                logic.adjacentPoints.Clear();
                logic.SetAdjacentCell();
                // Sorting makes the comparison ignore the order in which SetAdjacentCell finds the
                // neighbours.
                Assert.Equal(expected.OrderBy(p => p), logic.adjacentPoints.OrderBy(p => p));
            }
        }

        // A corner (up and left) turned a quarter counter-clockwise opens left and down; three
        // quarters, up and right.
        MazeController corner = Object.Instantiate(scene.level.tiles[1], new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 90)).GetComponent<MazeController>();
        // InstLocalArr is expected to rebuild arr from the tile's current rotation, which is why
        // it is called again after the angle changes.
        corner.InstLocalArr();
        Assert.Equal(scene.level.arr5, corner.arr);
        corner.transform.eulerAngles = new Vector3(0, 0, -90);
        corner.InstLocalArr();
        Assert.Equal(scene.level.arr6, corner.arr);
    }
}
