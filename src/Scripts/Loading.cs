/*
 * Loading screen: after a random head start it loads the "Game" scene in the background with
 * activation held back. The bar moves one percent per frame toward the real progress, finishes
 * from 90 to 100, and then lets the scene activate. The label never shows more than 99%.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    [Header("进度条")]
    public Slider slider;
    [Header("百分比")]
    public Text percent;
    int displayProgress;

    void Start()
    {
        StartCoroutine(StartLoading1());

    }


    void Update()
    {

    }

    IEnumerator StartLoading1()
    {
        // The integer Random.Range excludes its upper bound, so the start value is 10 to 29.
        displayProgress = Random.Range(10, 30);
        percent.text = displayProgress + "%";
        slider.value = displayProgress / 100.0f;
        yield return new WaitForSeconds(0.05f);

        // Starts the loading coroutine on its own; this coroutine ends right after.
        StartCoroutine(StartLoading());

    }

    IEnumerator StartLoading()
    {
        int toProgress = 0;
        //AsyncOperation是异步加载的对象，可以获取场景的加载进度
        AsyncOperation op = SceneManager.LoadSceneAsync("Game");
        //阻止当加载完成自动切换
        op.allowSceneActivation = false;

        // While allowSceneActivation is false, Unity holds progress at 0.9, so this loop ends once
        // loading is done apart from activation.
        while (op.progress < 0.9f)//0.9f是一个分界点
        {
            toProgress = (int)(op.progress * 100);//场景加载进度
            // If the head start is ahead of the real progress, for example 25% shown against 10%
            // loaded, the bar waits without moving.
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                if (displayProgress >= 100)
                {
                    percent.text = 99.ToString() + "%";
                }
                else
                    percent.text = displayProgress + "%";
                slider.value = displayProgress / 100.0f;
                //下一帧执行
                yield return new WaitForEndOfFrame();
            }
            yield return null;
        }

        // From an example value of 90, it takes ten more frames to reach 100.
        toProgress = 100;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            if (displayProgress >= 100)
            {
                // Activation is allowed as soon as the display reaches 100, and the label is kept
                // at 99%.
                op.allowSceneActivation = true;
                percent.text = 99.ToString() + "%";
            }
            else
                percent.text = displayProgress + "%";
            slider.value = displayProgress / 100.0f;
            //下一帧执行
            yield return new WaitForEndOfFrame();
        }
        op.allowSceneActivation = true;//加载完成后允许切换场景
    }
}
