using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Holds the UI references for one level entry, filled in the Inspector.
/// </summary>
public class LevelItem : MonoBehaviour
{
    public Image _levelImage;
    public Text _levelName;
    public List<GameObject> _levelStarList;
    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }
}
