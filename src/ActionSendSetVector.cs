/*
 * Passes a vector to each event in actionList and fires each enabled entry. An entry whose isMany
 * is false fires once, because its isEnable is then cleared; entries still receive the vector
 * after that.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/Send/ActionSendSetVector")]
public class ActionSendSetVector : ActionEvent
{
	[SerializeField]
	private List<ActionEvnetBasicSet> actionList = new List<ActionEvnetBasicSet>();
	[SerializeField]
	private Vector3 sendVector3 = Vector3.positiveInfinity;

	public override void action ()
	{
		base.action ();
	}

	public override Vector3 setVector3 (Vector3 value)
	{
		for(int i=0; i<actionList.Count; i++)
		{
			actionList[i].actionEvent.setVector3(value);


			if(actionList[i].isEnable)
			{
				actionList[i].isEnable = actionList[i].isMany;
				actionList[i].actionEvent.action();
			}
		}

		return base.setVector3 (value);
	}

}
