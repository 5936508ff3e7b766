/*
 * Tests the turn cycle: passing the turn, collecting treasures from the card stacks, and finishing
 * a stack. The constructor runs one frame before each test (xUnit makes a new instance per test),
 * so every test starts from a freshly set-up board. Tokens are moved with Board.MoveToken, and
 * checkBonus is then called as a move would.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TurnTests
{
    readonly SceneBuilder scene = new SceneBuilder(new[] { "green" });
    readonly GameLogic logic;

    public TurnTests()
    {
        Engine.Frame(0);
        logic = scene.logic;
    }

    [Fact]
    public void NextPlayerButtonPassesTheTurnInOrderAndWraps()
    {
        // Starting from blue, three clicks give red, then green, then back to blue.
        foreach (string colour in new[] { "red", "green", "blue" })
        {
            GameObject previous = logic.currentPlayer;
            // The previous token is enlarged and the free tile locked, so the checks below show
            // the click shrinking the token to scale 1 and unlocking the tile.
            previous.transform.localScale = new Vector3(2, 2, 2);
            logic.freeMaze.enabled = false;
            logic.freeMazeObj.GetComponent<MazeController>().pingPong = false;

            logic.nextPLayer.onClick.Invoke();

            Assert.Equal(colour + "_player", logic.currentPlayer.name);
            Assert.False(previous.GetComponent<Button>().interactable);
            Assert.Equal(1, previous.transform.localScale.x);
            int index = Array.IndexOf(SceneBuilder.Colours, colour);
            Assert.All(GameObject.FindGameObjectsWithTag("place"), place =>
            {
                // Every place marker takes the sprites at the new player's position in Colours.
                Assert.Same(scene.level.place[index], place.GetComponent<Image>().sprite);
                Assert.Same(scene.level.arrow[index], place.transform.Find("arrow").GetComponent<Image>().sprite);
            });
            Assert.True(logic.freeMaze.enabled);
            Assert.True(logic.freeMazeObj.GetComponent<MazeController>().pingPong);
        }
    }

    [Fact]
    public void TokenCollectsOnlyItsTopCardsTreasure()
    {
        MixCards cards = Board.Cards("blue");
        GameObject top = cards.list[0];
        Transform progress = GameObject.Find("blue_card").transform;

        // Standing on the second card's treasure collects nothing, because only the top card
        // counts.
        Board.MoveToken(logic, Board.TileWith(cards.list[1].name));
        logic.checkBonus();
        Assert.Equal(6, cards.list.Count);
        Assert.Same(top, cards.list[0]);

        Transform maze = Board.TileWith(top.name);
        Board.MoveToken(logic, maze);
        NTSound.volume = 0.25f;
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // The sound is reported on the console, so output is captured here and restored in finally
        // even if checkBonus throws.
        Console.SetOut(output);
        try
        {
            logic.checkBonus();
        }
        finally
        {
            Console.SetOut(console);
        }

        // The collected card object no longer exists, so it converts to false.
        Assert.False(top);
        Assert.Null(maze.Find(top.name));
        Assert.Equal(5, cards.list.Count);
        Assert.True(cards.list[0].activeSelf);
        // With five cards left, marker 6 turns off and marker 5 stays on.
        Assert.False(progress.Find("progress_6").Find("progress_on").gameObject.activeSelf);
        Assert.True(progress.Find("progress_5").Find("progress_on").gameObject.activeSelf);
        Assert.Contains("sound: TakeBonus at volume 0.25", output.ToString());
    }

    [Fact]
    public void TakingTheLastCardOpensTheFinishPopupWithTheWinnersBonuses()
    {
        // The turn passes to red, whose six cards are then taken top first.
        logic.nextPLayer.onClick.Invoke();
        MixCards cards = Board.Cards("red");
        for (int i = 0; i < 6; i++)
        {
            Board.MoveToken(logic, Board.TileWith(cards.list[0].name));
            logic.checkBonus();
        }
        Assert.Empty(cards.list);
        Assert.False(scene.starPopup.gameObject.activeSelf);

        // The finish popup opens only on the next frame, not inside checkBonus.
        Engine.Frame(0);

        Assert.True(scene.starPopup.gameObject.activeSelf);
        Assert.Equal(scene.starPopup.successText, scene.starPopup.titleLabel.text);
        Assert.All(scene.starPopup.GetComponent<BonusList>().bonuses, bonus => Assert.Equal("star_2", bonus.GetComponent<Image>().sprite.name));
    }
}
