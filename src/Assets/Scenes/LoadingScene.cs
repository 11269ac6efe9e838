/*
 * Builds the loading screen in code: a Canvas with Loading and its slider and percent text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loading场景：进度条、百分比文本和Loading脚本（Unity场景文件里的内容，在代码里搭出）
/// </summary>
public static class LoadingScene
{
    public static void Build()
    {
        GameObject canvas = new GameObject("Canvas");
        // The canvas stays inactive until the fields are set, so no Awake or OnEnable on it runs
        // before then.
        canvas.SetActive(false);
        Loading loading = SceneKit.Add<Loading>("Loading", canvas.transform);
        loading.slider = SceneKit.Add<Slider>("Slider", canvas.transform);
        loading.percent = SceneKit.Add<Text>("Percent", canvas.transform);
        canvas.SetActive(true);
    }
}
