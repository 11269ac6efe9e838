using UnityEngine;

public class XianControl : MonoBehaviour
{
    public GameObject XianEffect;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Hides the effect. Nothing in this class shows it again.
    /// </summary>
    public void HideXian()
    {
        XianEffect.SetActive(false);
    }
}
