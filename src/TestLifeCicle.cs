/*
 * Logs the name of each Unity lifecycle and application callback as it fires, so that their order
 * can be read in the console.
 */
using UnityEngine;

public class TestLifeCicle : MonoBehaviour
{
    void Awake()
    {
        Debug.Log("Awake");
    }
    void OnEnable()
    {
        Debug.Log("OnEnable");
    }
    void Start()
    {
        Debug.Log("Start");
    }
    void OnLevelWasLoaded(int level)
    {
        Debug.Log("OnLevelWasLoaded");
    }
    /// <summary>
    /// Unity sends the visibility callbacks only to objects that have a Renderer.
    /// </summary>
    void OnBecameVisible()
    {
        Debug.Log("OnBecameVisible");
    }
    void OnBecameInvisible()
    {
        Debug.Log("OnBecameInvisible");
    }
    void OnDestroy()
    {
        Debug.Log("OnDestroy");
    }
    /// <summary>
    /// The focus and pause arguments are not logged, only that the callback fired.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        Debug.Log("OnApplicationFocus");
    }
    void OnApplicationPause(bool pause)
    {
        Debug.Log("OnApplicationPause");
    }
    void OnApplicationQuit()
    {
        Debug.Log("OnApplicationQuit");
    }
    void OnDisable()
    {
        Debug.Log("OnDisable");
    }
}
