/*
 * Builds a tile-board scene in code: one row of four button tiles, and a BtnParentControl given
 * that row and a move parent.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 别踩白块原型场景：BtnParentControl和它的一行四块的预制（游戏里没有加载它，宿主按场景名启动）
/// </summary>
public static class TilesScene
{
    public static void Build()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        // This row is what board.BtnInfo gets; CheckClick's btnInfos lists its four tiles' BtnInfo
        // in order, Tile0 to Tile3.
        GameObject row = SceneKit.Obj("BtnInfo", canvas.transform, false);
        row.AddComponent<BtnInfoItem>();
        CheckClick check = row.AddComponent<CheckClick>();
        for (int i = 0; i < 4; i++)
        {
            GameObject tile = SceneKit.Obj("Tile" + i, row.transform);
            tile.AddComponent<Image>();
            tile.AddComponent<Button>();
            check.btnInfos.Add(tile.AddComponent<BtnInfo>());
        }
        BtnParentControl board = SceneKit.Add<BtnParentControl>("BtnParent", canvas.transform);
        board.BtnInfo = row;
        board.moveParent = SceneKit.Obj("moveParent", canvas.transform).transform;
        canvas.SetActive(true);
    }
}
