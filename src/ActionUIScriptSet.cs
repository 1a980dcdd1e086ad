/*
 * Writes one localized string from a UI data table into the assigned TextLocalizing, then
 * continues with the base action chain.
 */
using UnityEngine;

public class ActionUIScriptSet : ActionEvent
{
    [SerializeField]
    ScriptDataKind dataKind;
    [SerializeField]
    int dataNum;
    [SerializeField]
    TextLocalizing TextLocalizing;



    public override void action()
    {
        // With no TextLocalizing assigned, no text is written, but base.action still runs.
        if (TextLocalizing != null)
        {
            setScript();
        }

        base.action();
    }

    void setScript()
    {
        switch (dataKind)
        {
            case ScriptDataKind.None:

                // None and Archievement write nothing.
                break;

            case ScriptDataKind.Archievement:
                
                break;


            case ScriptDataKind.GameStartUI:
                // dataNum is used directly as the index, so it must lie between 0 and
                // dataArray.Length - 1.
                TextLocalizing.setText(UISceneManager.DataGameStartUI.dataArray[dataNum]);
                break;
        }

    }



    public enum ScriptDataKind
    {
        None,
        Archievement,
        GameStartUI
    }
}
