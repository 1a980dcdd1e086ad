/*
 * Serializable inspector record holding separate ActionEvent slots for a gimmick's activation,
 * selection, look, ready, action, end and camera-rotation stages; it holds data only.
 */
using UnityEngine;

[System.Serializable]
public class GimmickActionSet
{
    public ActionEvent activeOn;
    public ActionEvent activeOff;

    public ActionEvent gimmickSelectOn;
    public ActionEvent gimmickSelectOff;

    public ActionEvent gimmickAction;
    public ActionEvent gimmickLookOn;
    public ActionEvent gimmickReady;
    public ActionEvent gimmickEnd;
    public ActionEvent camRotate;
}
