/*
 * Hands a target to each listed event's actionTarget, then continues the chain through
 * base.action, which takes no target.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/Send/ActionSendTargetAction")]
public class ActionSendTargetAction : ActionEvent
{
	[SerializeField]
	private List<ActionEvent> list = new List<ActionEvent>();

	public override void actionTarget (Transform target)
	{
		for(int i=0; i<list.Count;i++)
		{
			list[i].actionTarget(target);
		}
		base.action ();
	}
}
