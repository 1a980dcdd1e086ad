/*
 * Logs a message and asks the UI to advance the dialogue to its next line.
 */
using UnityEngine;
using DG.Tweening;

[AddComponentMenu("ActionSolid/UI/ActionUIDialogueNext")]
public class ActionUIDialogueNext : ActionEvent
{
	public override void action ()
	{
		Debug.Log("대사 출력해주세요");
		UISceneManager.instens.callDialogueNext();
		base.action();
	}
}
