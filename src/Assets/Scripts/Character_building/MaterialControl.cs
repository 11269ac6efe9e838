/*
 * Drives a gradual colour change of the road, piece and collapse materials (base colour and
 * emission) together with the camera background and fog. Start and InitColor put everything back
 * to the default colours. RandomColor picks one target set and raises isChangeColor. While that
 * flag is set, Update calls ChangeColor each frame, which moves every red, green and blue channel
 * a fixed step toward its target until all three values arrive, then clears the flags.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
public class MaterialControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts reach the component through it from then on; reading it
    /// before any Awake has run gives null.
    /// </summary>
    public static MaterialControl _instance;

    [Header("需要修改颜色的道路材质球")]
    public Material roadMaterial;
    [Header("需要修改颜色的片材质球")]
    public Material pianMaterial;
    [Header("在塌陷路段需要改变颜色的材质球")]
    public Material taxianMaterial;
    [Header("材质球初始的颜色值")]
    public Color defaultColor;
    [Header("材质球初始的自发光值")]
    public Color emissionColor;
    [Header("材质球需要修改为的颜色值数组")]
    public List<Color> colorList;
    [Header("材质球需要修改为的自发光值数组")]
    public List<Color> emissionList;
    [Header("需要进行颜色改变的摄像机")]
    public Camera mainCamera;
    [Header("场景初始颜色值")]
    public Color sceneDefaultColor;
    [Header("场景颜色变化的颜色值数组")]
    public List<Color> sceneColorList;
    [Header("是否进行了颜色转换")]
    public bool toChangeColor;
    [Header("是否正在进行颜色变换")]
    public bool isChangeColor;

    /// <summary>
    /// The current* fields hold the values last written to the camera, fog and materials; the
    /// change* fields hold the targets picked by RandomColor, and ChangeColor steps each current
    /// value toward its target.
    /// </summary>
    Color currentSceneColor;
    Color changeSceneColor;
    Color currentColor;
    Color changeColor;
    Color currentEmission;
    Color changeEmission;

    /// <summary>
    /// Step per channel per frame, not per second: a channel going from 0 to 1 needs 50 frames, so
    /// the length of a transition depends on frame rate.
    /// </summary>
    float changeValue = 0.02f;

    void Awake()
    {
        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        toChangeColor = false;
        isChangeColor = false;
        
        // Background and fog are set together from one value here, in InitColor and in
        // ChangeColor.
        mainCamera.backgroundColor = sceneDefaultColor;
        RenderSettings.fogColor = sceneDefaultColor;
        currentSceneColor = sceneDefaultColor;

        // All three materials get the same colour and emission, so one currentColor and one
        // currentEmission track all of them. These are shared material assets, so every renderer
        // using them changes too.
        roadMaterial.color = defaultColor;
        currentColor = roadMaterial.color;
        roadMaterial.SetColor("_EmissionColor", emissionColor);
        currentEmission = emissionColor;

        pianMaterial.color = defaultColor;
        currentColor = pianMaterial.color;
        pianMaterial.SetColor("_EmissionColor", emissionColor);
        currentEmission = emissionColor;

        taxianMaterial.color = defaultColor;
        currentColor = taxianMaterial.color;
        taxianMaterial.SetColor("_EmissionColor", emissionColor);
        currentEmission = emissionColor;
    }

    /// <summary>
    /// Same reset as Start, callable at any time; clearing isChangeColor also stops a transition
    /// that is under way.
    /// </summary>
    public void InitColor()
    {
        toChangeColor = false;
        isChangeColor = false;

        mainCamera.backgroundColor = sceneDefaultColor;
        RenderSettings.fogColor = sceneDefaultColor;
        currentSceneColor = sceneDefaultColor;

        roadMaterial.color = defaultColor;
        currentColor = roadMaterial.color;
        roadMaterial.SetColor("_EmissionColor", emissionColor);
        currentEmission = emissionColor;

        pianMaterial.color = defaultColor;
        currentColor = pianMaterial.color;
        pianMaterial.SetColor("_EmissionColor", emissionColor);
        currentEmission = emissionColor;

        taxianMaterial.color = defaultColor;
        currentColor = taxianMaterial.color;
        taxianMaterial.SetColor("_EmissionColor", emissionColor);
        currentEmission = emissionColor;
    }

    /// <summary>
    /// Random.Range with int bounds leaves out the upper bound, so index runs from 0 to Count-1 and
    /// colorList must not be empty. Calling this during a transition retargets it from the current
    /// in-between values.
    /// </summary>
    public void RandomColor()
    {
        int index = Random.Range(0, colorList.Count);
        changeColor = colorList[index];
        changeEmission = emissionList[index];
        changeSceneColor = sceneColorList[index];
        isChangeColor = true;
    }

    public void ChangeColor()
    {
        // Does nothing until RandomColor has started a change.
        if (isChangeColor)
        {
            // Each channel moves by changeValue toward its target and snaps to it once within
            // changeValue, so it never overshoots. Example: r at 0.50 heading for 0.55: 0.50 <
            // 0.53 gives 0.52, 0.52 < 0.53 gives 0.54, then 0.54 is within range and snaps to
            // 0.55.
            if (currentSceneColor != changeSceneColor)
            {
                if (currentSceneColor.r < changeSceneColor.r - changeValue)
                {
                    currentSceneColor.r += changeValue;
                }
                else if (currentSceneColor.r > changeSceneColor.r + changeValue)
                {
                    currentSceneColor.r -= changeValue;
                }
                else
                {
                    currentSceneColor.r = changeSceneColor.r;
                }
                if (currentSceneColor.g < changeSceneColor.g - changeValue)
                {
                    currentSceneColor.g += changeValue;
                }
                else if (currentSceneColor.g > changeSceneColor.g + changeValue)
                {
                    currentSceneColor.g -= changeValue;
                }
                else
                {
                    currentSceneColor.g = changeSceneColor.g;
                }
                if (currentSceneColor.b < changeSceneColor.b - changeValue)
                {
                    currentSceneColor.b += changeValue;
                }
                else if (currentSceneColor.b > changeSceneColor.b + changeValue)
                {
                    currentSceneColor.b -= changeValue;
                }
                else
                {
                    currentSceneColor.b = changeSceneColor.b;
                }
                mainCamera.backgroundColor = currentSceneColor;
                RenderSettings.fogColor = currentSceneColor;
            }
            // Same stepping for the material colour; only r, g and b move, and alpha keeps its
            // current value.
            if (currentColor != changeColor)
            {
                if (currentColor.r < changeColor.r - changeValue)
                {
                    currentColor.r += changeValue;
                }
                else if (currentColor.r > changeColor.r + changeValue)
                {
                    currentColor.r -= changeValue;
                }
                else
                {
                    currentColor.r = changeColor.r;
                }
                if (currentColor.g < changeColor.g - changeValue)
                {
                    currentColor.g += changeValue;
                }
                else if (currentColor.g > changeColor.g + changeValue)
                {
                    currentColor.g -= changeValue;
                }
                else
                {
                    currentColor.g = changeColor.g;
                }
                if (currentColor.b < changeColor.b - changeValue)
                {
                    currentColor.b += changeValue;
                }
                else if (currentColor.b > changeColor.b + changeValue)
                {
                    currentColor.b -= changeValue;
                }
                else
                {
                    currentColor.b = changeColor.b;
                }
                roadMaterial.color = currentColor;
                pianMaterial.color = currentColor;
                taxianMaterial.color = currentColor;
            }
            // Emission goes through the shader's _EmissionColor property rather than
            // Material.color, so it is stepped and written separately.
            if (currentEmission != changeEmission)
            {
                if (currentEmission.r < changeEmission.r - changeValue)
                {
                    currentEmission.r += changeValue;
                }
                else if (currentEmission.r > changeEmission.r + changeValue)
                {
                    currentEmission.r -= changeValue;
                }
                else
                {
                    currentEmission.r = changeEmission.r;
                }
                if (currentEmission.g < changeEmission.g - changeValue)
                {
                    currentEmission.g += changeValue;
                }
                else if (currentEmission.g > changeEmission.g + changeValue)
                {
                    currentEmission.g -= changeValue;
                }
                else
                {
                    currentEmission.g = changeEmission.g;
                }
                if (currentEmission.b < changeEmission.b - changeValue)
                {
                    currentEmission.b += changeValue;
                }
                else if (currentEmission.b > changeEmission.b + changeValue)
                {
                    currentEmission.b -= changeValue;
                }
                else
                {
                    currentEmission.b = changeEmission.b;
                }
                roadMaterial.SetColor("_EmissionColor", currentEmission);
                pianMaterial.SetColor("_EmissionColor", currentEmission);
                taxianMaterial.SetColor("_EmissionColor", currentEmission);
            }
            // Ends the transition once all three values equal their targets. Color comparison
            // includes alpha, which this method never steps, so the targets' alpha must match the
            // current alpha for this point to be reached.
            if (currentSceneColor == changeSceneColor && currentColor == changeColor && currentEmission == changeEmission)
            {
                isChangeColor = false;
                toChangeColor = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // ChangeColor runs once per frame only while a transition is active, which is why
        // changeValue is a per-frame step.
        if (isChangeColor)
        {
            ChangeColor();
        }
    }
}
