using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LoadingTests
{
    [Fact]
    public void LoadingRisesTo99PercentThenLoadsGame()
    {
        Engine.Reset();
        bool gameBuilt = false;
        SceneManager.AddScene("Game", () => gameBuilt = true);
        var go = new GameObject("Loading");
        var loading = go.AddComponent<Loading>();
        loading.slider = go.AddComponent<Slider>();
        loading.percent = go.AddComponent<Text>();

        var shown = new List<int>();
        for (int i = 0; i < 600 && !gameBuilt; i++)
        {
            Engine.Step();
            int p = int.Parse(loading.percent.text.TrimEnd('%'));
            if (shown.Count == 0 || shown[^1] != p) shown.Add(p);
        }

        Assert.True(gameBuilt);
        Assert.True(shown.Count > 50);
        for (int i = 1; i < shown.Count; i++) Assert.True(shown[i] > shown[i - 1]);
        Assert.Equal(99, shown[^1]);
        Assert.True(loading.slider.value >= 0.99f);
        Assert.True(go == null);
    }
}
