/*
 * Makes a UI image pulse: alpha and scale follow T, which rises by 0.01 per frame up to 1 and then
 * falls back to 0. After each fade-out the object moves to a new random spot inside the x1..x2 and
 * y1..y2 bounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelShake : MonoBehaviour
{
    public Image shake;
    public float x1, x2, y1, y2;
    private bool isRandom = false;
    private bool isChange = false;

    private float X;
    private float Y;
    private float T;
    void Start()
    {

    }

    private void OnEnable()
    {
        isRandom = false;
        isChange = true;
        // A random starting T puts several copies out of phase with one another.
        T = Random.Range(0f, 1f);
        X = Random.Range(x1, x2);
        Y = Random.Range(y1, y2);
        transform.localPosition = new Vector3(X, Y, transform.localPosition.z);
        shake.color = new Color(1, 1, 1, T);
        shake.transform.localScale = new Vector3(0, 0, 1);
    }
    // Update is called once per frame
    void Update()
    {
        // isRandom is set only when a fade-out reaches zero, so the new position is picked on the
        // next frame, while the image is invisible.
        if (isRandom)
        {
            isRandom = false;
            X = Random.Range(x1, x2);
            Y = Random.Range(y1, y2);
            transform.localPosition = new Vector3(X, Y, transform.localPosition.z);
            shake.transform.localScale = new Vector3(T, T, 1); ;
        }

        if (isChange)
        {
            // A full rise from 0 takes 100 frames. Starting from T = 0.4, it reaches 1 after 60
            // frames and then switches to fading out.
            T += 0.01f;
            if (T >= 1)
            {
                shake.color = new Color(1, 1, 1, 1);
                shake.transform.localScale = new Vector3(1, 1, 1);
                isChange = false;
            }
            else
            {
                shake.color = new Color(1, 1, 1, T);
                shake.transform.localScale = new Vector3(T, T, 1);
            }
        }
        else
        {
            // The fade-out mirrors the rise. When T reaches 0 the image is hidden, and both flags
            // are set so the next frame repositions it and starts rising again.
            T -= 0.01f;
            if (T <= 0)
            {
                shake.color = new Color(1, 1, 1, 0);
                shake.transform.localScale = new Vector3(0, 0, 1);
                isChange = true;
                isRandom = true;
            }
            else
            {
                shake.color = new Color(1, 1, 1, T);
                shake.transform.localScale = new Vector3(T, T, 1);
            }
        }
    }

}
