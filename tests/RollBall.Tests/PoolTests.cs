using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The object pool as the tap-tiles board uses it (the coin effects' and the obstacles' pools are met in LevelTests).
public class PoolTests
{
    // The tap-tiles board (its own scene): rows of four tiles, one black, taken from and given back to the pool.
    [Fact]
    public void TilesBoardRefillsAndResetsWithPooledRows()
    {
        // Game.Start("Tiles") loads the board's own scene, which starts with 20 rows.
        Game.Start("Tiles");
        BtnParentControl board = BtnParentControl._instance;
        Assert.Equal(20, board.moveParent.childCount);
        // This set holds the 20 starting rows, so 20 after the reset means every row came back
        // from the pool and none was newly made.
        var seen = new HashSet<GameObject>(board.createBtnList);

        for (int i = 0; i < 10; i++) Tap(board.createBtnList[0], BtnType.black);
        Assert.Equal(10, board.moveParent.childCount);
        Assert.Equal(-1800f, board.moveParent.localPosition.y);
        // One frame refills only one row: 10 becomes 11, not 20.
        Engine.Step();
        Assert.Equal(11, board.moveParent.childCount);

        // A white tile resets the board to 20 rows at y 0.
        Tap(board.createBtnList[0], BtnType.white);
        Assert.Equal(20, board.moveParent.childCount);
        Assert.Equal(0f, board.moveParent.localPosition.y);
        seen.UnionWith(board.createBtnList);
        Assert.Equal(20, seen.Count);
    }

    static void Tap(GameObject row, BtnType type) =>
        row.GetComponent<CheckClick>().btnInfos.Find(b => b.btnType == type).GetComponent<Button>().onClick.Invoke();
}
