/*
 * Locks or unlocks the rotation of each PlayerCtrl currently inside this trigger, then continues
 * the chain. It locks when isUseCheck is false and unlocks when it is true. Players are added on
 * trigger enter and removed on exit.
 */
using System.Collections.Generic;
using UnityEngine;
using SolidLibray;

[AddComponentMenu("ActionSolid/Trigger/ActionTriggerPlayerRotateLock")]
public class ActionTriggerPlayerRotateLock : ActionEvent
{
	[Header("Debug")]
	[SerializeField]
	[SolidName(true)]
	private List<PlayerCtrl> players = new List<PlayerCtrl>();

    public override void action ()
    {
		for(int i=0;i<players.Count;i++)
		{
			if(!isUseCheck)
				players[i].rotationLockOn();
			else 
				players[i].rotationLockOff();
		}
		base.action ();
    }

	private void OnTriggerEnter(Collider other) 
	{
		var  scrolled = other.GetComponent<PlayerCtrl>() ;
		if (scrolled != null)
		{
			players.Add(scrolled);
		}

	}

	private void OnTriggerExit(Collider other) 
	{
		var  scrolled = other.GetComponent<PlayerCtrl>() ;
		if (players.Contains(scrolled))
		{
			players.Remove(scrolled);
		}
	}
}
