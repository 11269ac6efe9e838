/*
 * Each frame, maps sliderValue (0 to 1) onto a local Y between -250 and 250 and moves the head
 * there.
 */
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;
using UnityEngine.UI;

public class SliderValue : MonoBehaviour
{
	[Header("Value值")]
	[Range(0f, 1f)]
	public float sliderValue;

	[Header("头像信息")]
	public Transform headObj;

	[Header("sliderValue里面头像的位置点")]
	public Transform headPoint;

	private float headY;

	private void Start()
	{
	}

	private void Update()
	{
		// For example, 0.3 gives -250 + 150 = -100.
		headY = -250f + sliderValue / 1f * 500f;
		headPoint.localPosition = new Vector3(0f, headY, 0f);
		headObj.localPosition = new Vector3(headObj.localPosition.x, headPoint.localPosition.y, headPoint.localPosition.z);
	}
}
