/*
 * Moves each target to sinkTran's position plus an offset, either instantly or with a DOTween move
 * over delay seconds. Any axis flagged in xyzLock keeps the target's current value. With isLocal,
 * the offset is first rotated and scaled by pivotTran; otherwise it is added along world axes.
 * With isPlayer set, the player is added with its rotation locked for this run; when no sink is
 * set, the player becomes the sink.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

[AddComponentMenu("ActionSolid/Set/SetTransformSink")]
public class ActionSetTransformSink : ActionEvent
{
	[SerializeField]
	private Transform sinkTran;
	[SerializeField]
	private Transform pivotTran;
	[SerializeField]
	private Vector3 offsetVector;
	[SerializeField]
	private List<Transform> targets = new List<Transform>();
	[SerializeField]
	private bool isPlayer = false;

	[SerializeField]
	private float delay =0f;
	[SerializeField]
	private bool isLocal;
	[SerializeField]
	private XYZ xyzLock;

	private PlayerCtrl playerCtrl;

	public override void action ()
	{
		StartCoroutine(setTransform());
	}

	IEnumerator setTransform()
	{
		if(isPlayer)
		{
			playerCtrl = GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>();
			playerCtrl.rotationLockOn();
			targets.Add(playerCtrl.transform);
		}
		else if(sinkTran == null)
		{
			sinkTran = GameManager.instens.getPlayerTran();
		}


		// Resumes after this frame has rendered, then applies the moves.
		yield return new WaitForEndOfFrame();

		for(int i=0; i<targets.Count;i++)
		{
			if(delay>0)
			{	
				checkWorldLocalDelay( targets[i] );
			}
			else
			{
				checkWorldLocal( targets[i] );
			}
		}

		// 로테이션 처리
		if(isPlayer)
		{
			targets.Remove( GameManager.instens.getPlayerTran() );
			// The rotation lock is released right away, even while tweened moves may still be
			// running.
			playerCtrl.rotationLockOff();
		}

		base.action();
	}


	void checkWorldLocal(Transform target)
	{
		if(isLocal)	changeTranLocal(target);
		else 		changeTranWorld(target);
	}

	void changeTranWorld(Transform target)
	{
		Vector3 changeVec = sinkTran.position + offsetVector;

		// Example: sink (2, 3, 4), offset (0, 1, 0) and a target at (9, 9, 9) with only y locked
		// ends at (2, 9, 4).
		if(xyzLock.x)	changeVec.x = target.position.x;
		if(xyzLock.y)	changeVec.y = target.position.y;
		if(xyzLock.z)	changeVec.z = target.position.z;

		target.position = changeVec;
	}

	void changeTranLocal(Transform target)
	{
		// Example: offset (0, 0, 1) with pivotTran turned 90° about Y at unit scale gives a world
		// offset of (1, 0, 0). Only position changes; rotation and scale are left alone.
		Vector3 changeVec = sinkTran.position + pivotTran.TransformVector( offsetVector );
		
		if(xyzLock.x)	changeVec.x = target.position.x;
		if(xyzLock.y)	changeVec.y = target.position.y;
		if(xyzLock.z)	changeVec.z = target.position.z;

		target.position = changeVec;
	}


	void checkWorldLocalDelay(Transform target)
	{
		if(isLocal)	
			changeTranLocalDelay(target);
		else 
			changeTranWorldDelay(target);

	}

	void changeTranWorldDelay(Transform target)
	{
		Vector3 changeVec = sinkTran.position + offsetVector;
		if(xyzLock.x)	changeVec.x = target.position.x;
		if(xyzLock.y)	changeVec.y = target.position.y;
		if(xyzLock.z)	changeVec.z = target.position.z;

		target.DOMove( changeVec , delay);
	}

	void changeTranLocalDelay(Transform target)
	{
		Vector3 changeVec = sinkTran.position + pivotTran.TransformVector( offsetVector );
		
		if(xyzLock.x)	changeVec.x = target.position.x;
		if(xyzLock.y)	changeVec.y = target.position.y;
		if(xyzLock.z)	changeVec.z = target.position.z;

		target.DOMove( changeVec , delay);

	}
}
