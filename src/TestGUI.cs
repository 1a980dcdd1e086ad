/*
 * Provides a persistent debug menu whose buttons call methods by name on chosen Transforms or run
 * listed ActionEvent objects, with debugLog always shown on top. A later copy loaded with a new
 * scene fills null slots in the persistent instance's lists by index, then destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestGUI : MonoBehaviour
{
    public static TestGUI testGUI;
    [SerializeField]
    private bool isMenu = false;
    [SerializeField]
    private bool isNotTimeCtrl = false;

    [SerializeField]
    List<funCall> list = new List<funCall>();

    [SerializeField]
    List<ActionEvent> listAction = new List<ActionEvent>();
    public string debugLog = string.Empty;

    [System.Serializable]
    class funCall
    {
        public Transform target;
        public string funName;
    }

    void Awake()
    {
        // Slots are matched by index, so the persistent lists must be at least as long as this
        // copy's lists, and slots that are already filled are kept.
        if (testGUI)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (testGUI.list[i].target == null)
                {
                    testGUI.list[i].target = list[i].target;
                }
            }
            for (int i = 0; i < listAction.Count; i++)
            {
                if (testGUI.listAction[i] == null)
                {
                    testGUI.listAction[i] = listAction[i];
                }
            }
            Destroy(gameObject);
        }
        else
        {
            testGUI = this;
            DontDestroyOnLoad(gameObject);
        }

    }

    [SerializeField]
    float btnHeight { get { return TestEnableObject.Height; } }

    void OnGUI()
    {
        GUILayout.Label(debugLog);
        if (isMenu)
        {
            if (GUILayout.Button("Close", GUILayout.Height(btnHeight)))
            {
                isMenu = false;
            }

            for (int i = 0; i < list.Count; i++)
            {
                if (GUILayout.Button(string.Format("{0} : {1}", list[i].target.name, list[i].funName), GUILayout.Height(btnHeight)))
                {
                    // SendMessage calls every method with that name on the target's GameObject
                    // components.
                    list[i].target.SendMessage(list[i].funName);
                }
            }
            for (int i = 0; i < listAction.Count; i++)
            {
                // The label is the action's runtime type name followed by its index.
                if (GUILayout.Button(listAction[i].GetType().ToString() + i, GUILayout.Height(btnHeight)))
                {
                    listAction[i].action();
                }
            }
        }
        else
        {
            if (GUILayout.Button("Option", GUILayout.Height(btnHeight))) { isMenu = true; }
        }
    }
}
