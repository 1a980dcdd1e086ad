/*
 * Sets the global Time.timeScale to scaleTime when fired; the value persists for every script
 * until changed again.
 */
using UnityEngine;

[AddComponentMenu("ActionEvent/Set/ActionSetTimeScale")]
public class ActionSetTimeScale : ActionEvent
{
	[SerializeField]
	private float scaleTime = 1f;
	
	public override void action ()
	{
		Time.timeScale = scaleTime;
	    base.action ();
	}
}
