using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The object pool as the game's managers use it.
public class PoolTests
{
    [Fact]
    public void EffectGoesBackToItsPoolAfterTwoSecondsAndIsTakenAgain()
    {
        Engine.Reset();
        var template = new GameObject("boom");
        template.SetActive(false);
        template.AddComponent<Effecttem>();
        new GameObject("EffectControl").AddComponent<EffectControl>().effectList.Add(template);
        var target = new GameObject("target").transform;
        target.position = new Vector3(1, 2, 3);

        Effecttem first = EffectControl._instance.CreateOne(target, 0);
        Assert.True(first.gameObject.activeSelf);
        Assert.Equal(target.position, first.transform.position);
        Engine.Run(1.9f);
        Assert.True(first.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.False(first.gameObject.activeSelf);

        Assert.Same(first, EffectControl._instance.CreateOne(target, 0));
        Assert.NotSame(first, EffectControl._instance.CreateOne(target, 0));
    }

    // The tap-tiles board: rows of four tiles, one black, taken from and given back to the pool.
    [Fact]
    public void TilesBoardRefillsAndResetsWithPooledRows()
    {
        Engine.Reset();
        var row = new GameObject("BtnInfo");
        row.SetActive(false);
        row.AddComponent<BtnInfoItem>();
        var check = row.AddComponent<CheckClick>();
        for (int i = 0; i < 4; i++)
        {
            var tile = new GameObject("tile" + i);
            tile.transform.parent = row.transform;
            tile.AddComponent<Image>();
            tile.AddComponent<Button>();
            check.btnInfos.Add(tile.AddComponent<BtnInfo>());
        }
        var boardObj = new GameObject("Board");
        boardObj.SetActive(false);
        var board = boardObj.AddComponent<BtnParentControl>();
        board.BtnInfo = row;
        board.moveParent = new GameObject("moveParent").transform;
        boardObj.SetActive(true);
        Engine.Step();
        Assert.Equal(20, board.moveParent.childCount);
        var seen = new HashSet<GameObject>(board.createBtnList);

        for (int i = 0; i < 10; i++) Tap(board.createBtnList[0], BtnType.black);
        Assert.Equal(10, board.moveParent.childCount);
        Assert.Equal(-1800f, board.moveParent.localPosition.y);
        Engine.Step();
        Assert.Equal(11, board.moveParent.childCount);

        Tap(board.createBtnList[0], BtnType.white);
        Assert.Equal(20, board.moveParent.childCount);
        Assert.Equal(0f, board.moveParent.localPosition.y);
        seen.UnionWith(board.createBtnList);
        Assert.Equal(20, seen.Count);
    }

    static void Tap(GameObject row, BtnType type) =>
        row.GetComponent<CheckClick>().btnInfos.Find(b => b.btnType == type).GetComponent<Button>().onClick.Invoke();
}
