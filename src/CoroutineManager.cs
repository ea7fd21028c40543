using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs delayed actions on its own object, so a level's StopAllCoroutines does not cancel them;
/// GameManager stops them all when a level is left or restarted.
/// </summary>
public class CoroutineManager : MonoBehaviour
{
    public static CoroutineManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void DelayStart(float seconds, Action action)
    {
        StartCoroutine(Delay(seconds, action));
    }

    // Waits in scaled time, so a paused game holds its delays.
    private IEnumerator Delay(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
