/*
 * Toggles a screen fade through UISceneManager, alternating by isUseCheck. One call sets up the
 * fade with color, time, alpha and four phase callbacks, and the next call fades out. The first
 * call continues the chain through base.action, and later calls go through reCallnextAction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

[AddComponentMenu("ActionSolid/UI/ActionUIFadeCall")]
public class ActionUIFadeCall : ActionEvent
{
	[SerializeField]
	private Color color;
	[SerializeField]
	private float time;
	[SerializeField]
	[Range (0, 1)]
	private float alpha;

	[SerializeField]
	[Tooltip("페이드인 시작할때 호출하는 콜백")]
	ActionEvent callBackActionFadeInStart;
	[SerializeField]
	[Tooltip("페이드인 완료되고 호출하는 콜백")]
	ActionEvent callBackActionFadeInEnd;
	[SerializeField]
	[Tooltip("페이드아웃 시작할때 호출하는 콜백")]
	ActionEvent callBackActionFadeOutStart;
	[SerializeField]
	[Tooltip("페이드아웃 완료되고 호출하는 콜백")]
	ActionEvent callBackActionFadeOutEnd;

	public override void action ()
	{
		// Without a UISceneManager the fade is skipped, but the toggle and chain still run, so the
		// next call takes the opposite step.
		if(UISceneManager.instens != null )
		{
			if(isUseCheck)	UISceneManager.instens.setFadeOut(time);
			else	UISceneManager.instens.setFadeOption( 
				color , 
				time , 
				alpha ,
				callBackActionFadeInStart , 
				callBackActionFadeInEnd ,
				callBackActionFadeOutStart , 
				callBackActionFadeOutEnd 
				);
		}


		if(!reCall)
		{
			isUseCheck = !isUseCheck;
			reCall = true;
			base.action();	
		}
		else
		{
			isUseCheck = !isUseCheck;
			reCallnextAction();
		}
	}

	/// <summary>
	/// Fires the four callbacks one second apart, in fade order.
	/// </summary>
	IEnumerator DebugFade()
	{

		yield return new WaitForSeconds(1f);
		if(callBackActionFadeInStart != null)
			callBackActionFadeInStart.action();
		yield return new WaitForSeconds(1f);

		if(callBackActionFadeInEnd != null)
			callBackActionFadeInEnd.action();

		yield return new WaitForSeconds(1f);

		if(callBackActionFadeOutStart != null)
			callBackActionFadeOutStart.action();

		yield return new WaitForSeconds(1f);

		if(callBackActionFadeOutEnd != null)
			callBackActionFadeOutEnd.action();
	}

}
