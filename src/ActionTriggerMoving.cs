/*
 * Sends each NavAgent currently inside this trigger toward moveTran's position when fired. When
 * stopRange is positive, it clears each agent's path once the agent comes within stopRange. The
 * list is kept by trigger enter and exit: enter adds without checking for duplicates, and exit
 * removes one entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SolidLibray;

[AddComponentMenu("ActionSolid/Trigger/ActionTriggerMoving")]
public class ActionTriggerMoving : ActionEvent
{
	[SerializeField]
	private Transform moveTran;
	[SerializeField]
	private bool ySync;
	[SerializeField]
	private float stopRange = 0.3f;

	[Header("Debug")]
	[SerializeField]
	[SolidName(true)]
	private List<NavAgent> navAgents = new List<NavAgent>();

    public override void action ()
    {
		var vec = moveTran.position;

		for(int i =0; i<navAgents.Count; i++)
		{
			if(ySync)
			{
				// ySync keeps each agent's own height, so the destination differs per agent and is
				// carried over into the next iteration's vec.
				vec.y = navAgents[i]._transform.position.y;
			}

			navAgents[i].SetDestination(vec);
			if(stopRange > 0)
			{
				StartCoroutine( checkRange( navAgents[i] , vec ) );
			}
		}

		base.action ();
    }

	private IEnumerator checkRange(NavAgent agent , Vector3 movePos)
	{
		// Polls every frame; an agent that never gets within stopRange keeps this coroutine
		// running.
		while(Vector3.Distance( agent._transform.position , movePos ) > stopRange)
		{
			yield return solidTooth.WaitFrame;
		}
		agent.ResetPath();
	}

	private void OnTriggerEnter(Collider other) 
	{
		var  scrolled = other.GetComponent<NavAgent>() ;
		if (scrolled != null){
			navAgents.Add(scrolled);
		}

	}

	private void OnTriggerExit(Collider other) 
	{
		var  scrolled = other.GetComponent<NavAgent>() ;
		if (navAgents.Contains(scrolled)){
			navAgents.Remove(scrolled);
		}
	}
}
