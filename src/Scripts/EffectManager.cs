/*
 * Shows a child effect when ShowEffect is called, unless Player.des is set. On the jiguangdeng
 * layer a coroutine waits 2 s, plays "jiguang" and shakes the camera if Player.isPlayAudio is set,
 * then hides the effect 1 s later. Other layers play "jinqiu" at once and leave the effect
 * visible.
 */
using UnityEngine;
using System.Collections;

public class EffectManager : MonoBehaviour
{

    public GameObject Effect;

    void Start()
    {

    }
    private void OnEnable()
    {
        Effect.SetActive(false);       
    }

    public void ShowEffect()
    {
        if (Player._instance.des)
            return;
        // Turning the effect off and then on again restarts it even if it was already showing.
        Effect.SetActive(false);
        Effect.SetActive(true);
        if (gameObject.layer == Layer.jiguangdeng)
           StartCoroutine(LoadSound());
        else
            AudioManager.Instance.PlayAudioEffect("jinqiu");
    }


    IEnumerator LoadSound()
    {
        yield return new WaitForSeconds(2);
        if (Player._instance.isPlayAudio)
        {
            AudioManager.Instance.PlayAudioEffect("jiguang");
            // Init runs first so that the shake counter is refilled before SetShake.
            CameraMove._instance.Init();
            CameraMove._instance.SetShake();
        }

        yield return new WaitForSeconds(1);
        Effect.SetActive(false);
    }

  
    void Update()
    {


    }

    void OnDisable()
    {
        Effect.SetActive(false);
        StopAllCoroutines();
    }
}
