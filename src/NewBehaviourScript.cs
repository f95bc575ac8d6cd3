/*
 * On start, runs a test coroutine that calls Test1 every frame for a random whole number of
 * seconds and then calls Test2; pressing A stops it early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    protected Coroutine coroutine;
    void Start()
    {
        StartCoroutine1(ContinuousAction(30, 40, Test1, Test2));
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.A))
        {
            StopCoroutine1();
        }
    }

    protected void StartCoroutine1(IEnumerator routine)
    {
        // Only one routine is tracked, so starting a new one first stops the previous one.
        StopCoroutine1();
        coroutine = StartCoroutine(routine);
    }

    protected void StopCoroutine1()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
    }
    private void Test1()
    {
        Debug.Log("Test1");
    }
    private void Test2()
    {
        Debug.Log("Test2");
    }

    // 持续触发Action函数，minTime 表示随机等待的最小时间
    protected IEnumerator ContinuousAction(int minTime, int maxTime, System.Action continuousAction, System.Action completeAction)
    {
        // With int arguments the upper bound is exclusive, so the duration here is 30 to 39
        // seconds of accumulated frame time.
        var duration = Random.Range(minTime, maxTime);
        var time = 0f;
        while (time < duration)
        {
            continuousAction?.Invoke();
            time += Time.deltaTime;
            yield return null;
        }

        StopCoroutine1();
        completeAction?.Invoke();
    }
}
