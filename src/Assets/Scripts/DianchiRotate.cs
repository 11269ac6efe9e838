using UnityEngine;

public class DianchiRotate : MonoBehaviour
{
    public DianchiRotate()
    {

    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Spins about the negative Y axis at 100 degrees per second, independent of frame rate.
        this.transform.Rotate(new Vector3(0, -1, 0) * 100 * Time.deltaTime);

    }
}
