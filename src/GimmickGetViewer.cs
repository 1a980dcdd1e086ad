using UnityEngine;

/// <summary>
/// Gimmick card popup. setGimmickNum picks the Gimmick row whose Dialoguenumber matches; the card
/// shows its title and contents, and any key hides it and then runs endAction.
/// </summary>
public class GimmickGetViewer : MonoBehaviour, I_Init
{
    public TextLocalizing titleText;
    public TextLocalizing contentsText;

    private int _Number = -1;
    private ActionEvent endAction;
    private int openFrame;

    public Gimmick _Gimmick { get { return UISceneManager.DataGimmick; } }

    public void init()
    {
        UISceneManager.instens.setGetGimmickManager(this);
    }

    /// <summary>
    /// Call before the card is enabled. If no row has the number, the card closes as soon as it
    /// opens.
    /// </summary>
    public void setGimmickNum(int gimmickNum, ActionEvent endAction)
    {
        this.endAction = endAction;
        _Number = -1;
        for (int i = 0; i < _Gimmick.dataArray.Length; i++)
        {
            if (_Gimmick.dataArray[i].Dialoguenumber == gimmickNum)
            {
                _Number = i;
                break;
            }
        }
    }

    void OnEnable()
    {
        if (_Number < 0)
        {
            Debug.Log("해당되는 기믹이 없어요");
            close();
            return;
        }
        titleText.setText(_Gimmick.dataArray[_Number], true);
        contentsText.setText(_Gimmick.dataArray[_Number], false);
        // The key press that opened the card must not close it in the same frame.
        openFrame = Time.frameCount;
    }

    void Update()
    {
        if (Time.frameCount > openFrame && Input.anyKeyDown)
        {
            close();
        }
    }

    /// <summary>
    /// Hides the card first, so endAction may open another popup; endAction runs once.
    /// </summary>
    void close()
    {
        UISceneManager.instens.offGetGimmick();
        var action = endAction;
        endAction = null;
        _Number = -1;
        if (action != null)
        {
            action.action();
        }
    }
}
