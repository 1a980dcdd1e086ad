/*
 * Unlocks the platform achievement named by global_ID through the platform manager, then continues
 * the chain.
 */
using UnityEngine;
using DG.Tweening;

[AddComponentMenu("ActionSolid/UI/ActionUIAchievement")]
public class ActionUIAchievement : ActionEvent
{
	[SerializeField]
	string global_ID;
	public override void action ()
	{
		UISceneManager.platformManager.UnlockAchievement(global_ID);

		base.action();
	}
}
