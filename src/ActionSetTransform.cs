/*
 * Copies position, rotation and/or scale from baseTran onto each target, in world or local space,
 * either instantly or as DOTween tweens over delay seconds. With isPlayer set, the coroutine locks
 * the player's rotation and adds the player to targets for this run. It then waits a frame,
 * applies the copy, removes the player again and unlocks before continuing the chain. With
 * isPlayer off and no baseTran, the player's transform becomes the source.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

[AddComponentMenu("ActionSolid/Set/SetTransform")]
public class ActionSetTransform : ActionEvent
{
	[SerializeField]
	private Transform baseTran;
	[SerializeField]
	private List<Transform> targets = new List<Transform>();
	[SerializeField]
	private bool isPlayer = false;
	[SerializeField]
	private bool isSinkY = false;
	/// <summary>
	/// If false, the player keeps its rotation lock after the move.
	/// </summary>
	[SerializeField]
	[Tooltip("트렌스폼 변경할때 플레이어라면 회전 잠금해제\n무조건 잠금")]
	private bool endRotateOff = true;

	[SerializeField]
	private float delay =0f;
	[SerializeField]
	private bool isLocal;
	[SerializeField]
	[Tooltip("X : Position\nY : Rotation\nZ : Scale(LocalOnly)")]
	private XYZ pos_rot_scal;

	/// <summary>
	/// Only assigned when isPlayer is true; isSinkY reads the player's height, so isSinkY needs
	/// isPlayer.
	/// </summary>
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
			// Added for this run only; it is removed by reference after the loop, so targets is
			// back to its serialized list for the next call.
			targets.Add(playerCtrl.transform);
		}
		else if(baseTran == null)
		{
			// Written back to the field, so later runs keep using the transform found now.
			baseTran = GameManager.instens.getPlayerTran();
		}

		yield return solidTooth.WaitFrame;	// 플레이어 타겟이 있으면 기존 로테이션 풀릴때를 기다리기


		for(int i=0; i<targets.Count;i++)
		{
			if(delay>0)
			{	
				checkWorldLocalDelay( targets[i] );
			}
			else
			{
				// NavAgent rotation is locked around an instant change and unlocked right after
				// it; tweened targets get no such lock.
				if( targets[i].GetComponent<NavAgent>()!= null )
					targets[i].GetComponent<NavAgent>().rotateLockOn();
				checkWorldLocal( targets[i] );
				if( targets[i].GetComponent<NavAgent>()!= null )
					targets[i].GetComponent<NavAgent>().rotateLockOff();
			}
		}

		yield return solidTooth.WaitFrame;

		// 로테이션 처리
		if(isPlayer)
		{
			targets.Remove( playerCtrl.transform );
			if(endRotateOff)	playerCtrl.rotationLockOff();
		}

		yield return solidTooth.WaitFrame;

		base.action();
	}

	void checkWorldLocal(Transform target)
	{
		if(isLocal)
			changeTranLocal(target);
		else 
			changeTranWorld(target);
	}

	void changeTranWorld(Transform target)
	{
		if(pos_rot_scal.x)
		{
			var tempPos = baseTran.position;
			// Example: baseTran at (1, 5, 2) with the player at height 0 puts the target at (1, 0,
			// 2).
			if(isSinkY)	tempPos.y = playerCtrl.transform.position.y;
			target.position = tempPos;
		}
		if(pos_rot_scal.y)	target.rotation = baseTran.rotation;
		// Scale is copied as localScale even in world mode.
		if(pos_rot_scal.z)	target.localScale= baseTran.localScale;
	}

	void changeTranLocal(Transform target)
	{
		if(pos_rot_scal.x)
		{
			var tempPos = baseTran.localPosition;
			// As in the world path, isSinkY keeps the player's current height.
			if(isSinkY)	tempPos.y = playerCtrl.transform.localPosition.y;
			target.localPosition = tempPos;
		}
		if(pos_rot_scal.y)	target.localRotation = baseTran.localRotation;
		if(pos_rot_scal.z)	target.localScale= baseTran.localScale;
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
		if(pos_rot_scal.x)
		{
			var tempPos = baseTran.position;
			if(isSinkY)	tempPos.y = playerCtrl.transform.position.y;
			// Tweens are started and not awaited, so base.action can run while they are still
			// moving.
			target.DOMove( tempPos , delay);
		}
		if(pos_rot_scal.y)	target.DORotateQuaternion( baseTran.rotation , delay ) ;
		if(pos_rot_scal.z)	target.DOScale( baseTran.localScale , delay ) ;	
	}

	void changeTranLocalDelay(Transform target)
	{
		if(pos_rot_scal.x)
		{
			var tempPos = baseTran.localPosition;
			if(isSinkY)	tempPos.y = playerCtrl.transform.localPosition.y;
			target.DOLocalMove( tempPos , delay);
		}
		// The target's local rotation is tweened toward baseTran's local rotation.
		if(pos_rot_scal.y)	target.DOLocalRotateQuaternion( baseTran.localRotation , delay) ;
		if(pos_rot_scal.z)	target.DOScale( baseTran.localScale , delay ) ;
	}
}
