/*
 * Copies its prop type from the sibling Obstem component at Start, and rewinds the attack
 * animation to "Idle" each time it is enabled.
 */
using UnityEngine;

public class DangongControl : MonoBehaviour
{
    [Header("此道具的归属类型")]
    public _propType _prop;
    [Header("触发弹弓攻击动画的位置点")]
    public Transform attackTrans;
    [Header("触发小球后退的位置点")]
    public Transform ballBackTrans;
    [Header("弹弓攻击动画")]
    public Animation attackAnima;
    void Start()
    {
        _prop = GetComponent<Obstem>()._prop;
    }

    private void OnEnable()
    {
        attackAnima.Play("Idle");
    }

    void Update()
    {

    }
}
