using UnityEngine;

/// <summary>
/// Marks a button with a BtnType, which defaults to white.
/// </summary>
public class BtnInfo : MonoBehaviour
{
    public BtnType btnType = BtnType.white;
	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}
}
