/*
 * Holds a coin object and a target transform; Update does nothing with them.
 */
using UnityEngine;

public class CoinMove : MonoBehaviour
{

    public GameObject coinObj;
    public Transform coinTarget;

    void Update()
    {
    }
}
