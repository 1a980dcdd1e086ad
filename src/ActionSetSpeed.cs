/*
 * Sets or adds speed on an ISpeedChanger found either on the target passed to actionTarget or on
 * targetTran when action is called. An object without an ISpeedChanger is skipped, but the chain
 * still continues.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/Set/SetSpeed")]
public class ActionSetSpeed : ActionEvent
{
	[SerializeField]
	private float speed = 0;
	[SerializeField]
	[Tooltip("true : 변경 / false : 추가")]
	private bool isSet;
	[SerializeField]
	private Transform targetTran;

	public override void actionTarget (Transform target)
	{
		var scrolled = target.GetComponent<ISpeedChanger>() ;
		if (scrolled != null){
			if(isSet)
				scrolled.speedSet(speed);
			else 
				scrolled.speedAdd(speed);
		}
		base.action ();
	}

	public override void action ()
	{
		if(targetTran != null)
		{
			var scrolled = targetTran.GetComponent<ISpeedChanger>() ;
			if (scrolled != null){
				if(isSet)
					scrolled.speedSet(speed);
				else 
					scrolled.speedAdd(speed);
			}
		}
	    base.action ();
	}
}
