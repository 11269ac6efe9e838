/*
 * Scrolls the main texture of the material to the left by 0.01 per frame. X is kept across enable
 * and disable, and Start, OnEnable and OnDisable write the current X back, so the scrolling
 * carries on from where it stopped.
 */
using UnityEngine;

public class JiasudaiAnimaControl : MonoBehaviour
{
    public Material jiasudaiMaterial;

    private float X = 0;

    void Start()
    {
        jiasudaiMaterial.mainTextureOffset = new Vector2(X, 0f);
    }

    private void OnEnable()
    {
        jiasudaiMaterial.mainTextureOffset = new Vector2(X, 0f);
    }
    // Update is called once per frame
    void Update()
    {
        // X is lowered first and the new value is used, and because the step is per frame the
        // scrolling speed follows the frame rate.
        jiasudaiMaterial.mainTextureOffset = new Vector2(X -= 0.01f, 0f);
        

    }

    private void OnDisable()
    {
        jiasudaiMaterial.mainTextureOffset = new Vector2(X, 0f);
    }
}
