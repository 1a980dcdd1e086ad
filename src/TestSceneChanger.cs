/*
 * Twenty seconds after Start, loads the scene named by nextSceneName in the background with
 * activation held back, then allows activation once loading reaches 0.9 and logs the previous
 * name, next name and tag. A static Instance property creates a new GameObject carrying this
 * component if none is stored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestSceneChanger : MonoBehaviour
{
    public string agoSceneName;
    public string nextSceneName;
    public string optionTag;

    /// <summary>
    /// Assigned only by the Instance getter, so components already placed in a scene are not stored
    /// here.
    /// </summary>
    private static TestSceneChanger instance;

    public static TestSceneChanger Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject();
                obj.name = "FMODRuntimeManager";
                instance = obj.AddComponent<TestSceneChanger>();
            }
            return instance;
        }
    }

    

    void Start()
    {
        StartCoroutine(sceneChange());
    }

    System.Collections.IEnumerator sceneChange()
    {
        yield return new WaitForSeconds(20);
        Debug.Log("씬을 불러올것 " + nextSceneName);
        // The scene loaded is the one named by nextSceneName.
        AsyncOperation asy = SceneManager.LoadSceneAsync(nextSceneName);
        // While activation is held back, Unity keeps progress at 0.9 and isDone false until it is
        // allowed.
        asy.allowSceneActivation = false;

        while (!asy.isDone)
        {
            // Checked every frame until isDone, so the message can be logged on more than one
            // frame before the switch.
            if (asy.progress >= 0.9f)
            {
                Debug.LogFormat("Scene전환합니다 {0} 에서 {1}  :  {2}", agoSceneName, nextSceneName, optionTag);
                asy.allowSceneActivation = true;
            }
            yield return null;
        }

    }

}
