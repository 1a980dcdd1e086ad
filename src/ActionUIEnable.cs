/*
 * Turns on the UI kinds in enableList and then turns off those in disableList, so the disable list
 * is applied second.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

[AddComponentMenu("ActionSolid/UI/ActionUIEnable")]
public class ActionUIEnable : ActionEvent
{
	[SerializeField]
	private List<UIKind> enableList = new List<UIKind>();

	[SerializeField]
	private List<UIKind> disableList = new List<UIKind>();
	

	public override void action ()
	{
		UISceneManager.instens.uiActive(true , enableList);
		UISceneManager.instens.uiActive(false , disableList);

		base.action();
	}
}
