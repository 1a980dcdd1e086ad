using UnityEngine;

/// <summary>
/// Base of the game's components. Start hooks timeStop and timeStart to the scene's GameManager,
/// so its stopTime and startTime reach every object whose Start ran; OnDestroy unhooks them.
/// </summary>
public class GameObjectParent : MonoBehaviour
{
    public string CONTENTS;
    public Renderer[] outLineRenderer;
    protected bool isTimeStop;

    protected void Start()
    {
        if (GameManager.instens != null)
        {
            GameManager.instens.stopeMathod += timeStop;
            GameManager.instens.startMathod += timeStart;
        }
    }

    protected void OnDestroy()
    {
        if (GameManager.instens != null)
        {
            GameManager.instens.stopeMathod -= timeStop;
            GameManager.instens.startMathod -= timeStart;
        }
    }

    public virtual void timeStop()
    {
        isTimeStop = true;
    }

    public virtual void timeStart()
    {
        isTimeStop = false;
    }

    /// <summary>
    /// Debug buttons drawn by subclasses.
    /// </summary>
    public virtual void guiSetting()
    {
    }

    public virtual void changeAction(string tag, ActionEvent action)
    {
    }
}
