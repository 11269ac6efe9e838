/*
 * Holds the UI references for one ranking row (rank, avatar, name, score); it has no behaviour of
 * its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointRankInfo : MonoBehaviour
{
    public Text rankT;
    public Image rankTouxiang;
    public Text rankName;
    public Text rankScore;

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }
}
