using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class StopWatch: MonoBehaviour
{
    public Text Number;
    private Action _completed;
    public void SetEnable(int count, Action completed)
    {
        _completed = completed;
        StartCoroutine(stopWatch(count));
    }

    IEnumerator stopWatch(int count)
    {
        for (int i = count; i > 0; i--)
        {
            Number.text = i.ToString();
            yield return new WaitForSeconds(1);
        }

        if(_completed !=null){
            _completed();
        }
    }
}
