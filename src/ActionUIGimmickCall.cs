/*
 * Opens gimmick gimmickNum in the UI with endAction as its completion event when isUnBlock is set;
 * otherwise fires endAction directly. The chain continues either way.
 */
using UnityEngine;
using DG.Tweening;

[AddComponentMenu("ActionSolid/UI/ActionUIGimmickCall")]
public class ActionUIGimmickCall : ActionEvent
{
	[SerializeField]
	private int gimmickNum;
	[SerializeField] private ActionEvent endAction;

	[SerializeField]
	private bool isUnBlock = false;

	public override void action ()
	{

		if(isUnBlock)
		{
			UISceneManager.instens.setGimmickNum(gimmickNum ,  endAction );
		}
		else
		{
			endAction.action();	
		}
			
		base.action();
	}

}
