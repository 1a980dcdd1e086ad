/*
 * Extends MalbersAnimations.AnimalAIControl with distance-triggered actions around a player and a
 * chase target. Start binds and buckets the entries into up, down and equal lists sorted by
 * ascending range. The base class's checkDis hook then recomputes distances from this transform
 * and fires, per list, the first enabled entry whose target is the current one and whose range
 * test passes. Public methods swap the chase and look targets, toggle the player and chase gates,
 * and re-arm entries through sendTag.
 */
using System.Collections.Generic;
using MalbersAnimations.Utilities;
using UnityEngine;

public class AI_Doberman : MalbersAnimations.AnimalAIControl, ResetActionTAG , ITargetChanger
{
	[SerializeField]
	private Transform playerTran;
	[SerializeField]
	private bool isCheckPlayer;

	[SerializeField]
	private Transform chaseTran;
	[SerializeField]
	private bool isCheckChase;

	private Transform _transform;

	[Space(10f)]
	[SerializeField]
	private bool isDebug;
	[SerializeField]
	private float playerDis;
	[SerializeField]
	private float targetDis;

	private LookAt looker;

	[SerializeField]
	private ActionEvent fallAction;

	//Up = 사정거리보다 높은쪽, Down = 사정거리보다 낮은쪽, equal = 사정거리와 같을때,
	[Space(20f)]
	[SerializeField]
	private List<DisCheckAction> playerList = new List<DisCheckAction>();
	[SerializeField]
	private List<DisCheckAction> chaseList = new List<DisCheckAction>();
	[SerializeField]
	private List<DisCheckAction> etcList = new List<DisCheckAction>();
	[SerializeField]
	private List<DisCheckAction> upList = new List<DisCheckAction>();
	[SerializeField]
	private List<DisCheckAction> downList = new List<DisCheckAction>();
	[SerializeField]
	private List<DisCheckAction> equalList = new List<DisCheckAction>();
	private Dictionary<Transform, float> etcTargetRange = new Dictionary<Transform, float>();

	private void Start()
	{
        base.Start();
        _transform = GetComponent<Transform>();

		if( chaseTran == null ) {
			// With no chase transform assigned, the base class's current target becomes the chase
			// target.
			chaseTran = target;
		}

		if( playerTran == null ) {
			playerTran = GameManager.instens.getPlayerTran();
		}

		looker = GetComponentInParent<MalbersAnimations.Utilities.LookAt>();

		for( int i = 0; i < playerList.Count; i++ ) {
			playerList[i].target = playerTran;
			switch( playerList[i].checkType ) {
				case CheckType.UP:
				case CheckType.UP_AND_EQUAL:
					upList.Add( playerList[i] );
					break;
				case CheckType.DOWN:
				case CheckType.DOWN_AND_EQUAL:
					downList.Add( playerList[i] );
					break;
				case CheckType.EQUAL:
					equalList.Add( playerList[i] );
					break;
			}
		}

		for( int i = 0; i < chaseList.Count; i++ ) {
			chaseList[i].target = chaseTran;
			switch( chaseList[i].checkType ) {
				case CheckType.UP:
				case CheckType.UP_AND_EQUAL:
					upList.Add( chaseList[i] );
					break;
				case CheckType.DOWN:
				case CheckType.DOWN_AND_EQUAL:
					downList.Add( chaseList[i] );
					break;
				case CheckType.EQUAL:
					equalList.Add( chaseList[i] );
					break;
			}
		}
		for( int i = 0; i < etcList.Count; i++ ) {
			switch( etcList[i].checkType ) {
				case CheckType.UP:
				case CheckType.UP_AND_EQUAL:
					upList.Add( etcList[i] );
					break;
				case CheckType.DOWN:
				case CheckType.DOWN_AND_EQUAL:
					downList.Add( etcList[i] );
					break;
				case CheckType.EQUAL:
					equalList.Add( etcList[i] );
					break;
			}
		}

		if( upList.Count > 1 ) {
			for( int i = 1; i < upList.Count; i++ ) {
				// Ascending sort by range; setting i to 0 makes the loop's increment restart the
				// scan at pair (0,1) after each swap.
				if( upList[i] != null && upList[i - 1].range > upList[i].range ) {
					DisCheckAction tCheck = upList[i - 1];
					upList[i - 1] = upList[i];
					upList[i] = tCheck;
					i = 0;
				}
			}
		}

		if( downList.Count > 1 ) {
			for( int i = 1; i < downList.Count; i++ ) {
				if( downList[i] != null && downList[i - 1].range > downList[i].range ) {
					DisCheckAction tCheck = downList[i - 1];
					downList[i - 1] = downList[i];
					downList[i] = tCheck;
					i = 0;
				}
			}
		}

		if( equalList.Count > 1 ) {
			for( int i = 1; i < equalList.Count; i++ ) {
				if( equalList[i] != null && equalList[i - 1].range > equalList[i].range ) {
					DisCheckAction tCheck = equalList[i - 1];
					equalList[i - 1] = equalList[i];
					equalList[i] = tCheck;
					i = 0;
				}
			}
		}
	}

	/// <summary>
	/// The passed distance is ignored; every distance is recomputed from this transform in disCal.
	/// </summary>
	protected override void checkDis(float distance)
	{
		disCal();
		if( upList.Count > 0 ) {
			checkRangeList( upList );
		}
		if( downList.Count > 0 ) {
			checkRangeList( downList );
		}
		if( equalList.Count > 0 ) {
			checkRangeList( equalList );
		}
	}

	private void disCal()
	{
		playerDis = Vector3.Distance( _transform.position, playerTran.position );
		targetDis = chaseTran != null ? Vector3.Distance( _transform.position, chaseTran.position ) : 0f;
		etcTargetRange.Clear();
	}

	private float rangeCheck(Transform targetTran)
	{
		if( targetTran == chaseTran ) {
			return targetDis;
		}
		if( targetTran == playerTran ) {
			return playerDis;
		}

		if( etcTargetRange.ContainsKey( targetTran ) ) {
			return etcTargetRange[targetTran];
		}

		etcTargetRange.Add( targetTran, Vector3.Distance( _transform.position, targetTran.position ) );
		return etcTargetRange[targetTran];
	}

	private void checkRangeList(List<DisCheckAction> checkList)
	{
		for( int i = 0; i < checkList.Count; i++ ) {
			// Entries fire only when isOnlyTarget is set and their target is the current one.
			// Unlike the boss, the scan always stops after the first entry that fires.
			if( checkList[i].isEnable && checkList[i].isOnlyTarget && target == checkList[i].target ) {
				if( (checkList[i].target == chaseTran ? isCheckChase && chaseTran != null :
					checkList[i].target == playerTran ? isCheckPlayer : true) && 
					checkRange( checkList[i].checkType, rangeCheck( checkList[i].target ), checkList[i].range, checkList[i].rangeMin ) ) {
					checkList[i].isEnable = false;
					checkList[i].action.action();
					if( isDebug ) {
						Debug.Log( "플레이어 액션 실행" + checkList[i].Content );
					}
					break;
				}
			}
		}
	}

	private bool checkRange(CheckType checkType, float dis, float range, float rangeMin)
	{
		switch( checkType ) {
			case CheckType.UP:
				// A positive rangeMin works as a second bound. Example, UP with range 2 and
				// rangeMin 5: dis 3 passes and dis 6 fails. For DOWN, rangeMin is the lower bound.
				return rangeMin > 0 ? (rangeMin > dis && dis > range) : dis > range;
			case CheckType.DOWN:
				return rangeMin > 0 ? (rangeMin < dis && dis < range) : dis < range;
			case CheckType.EQUAL:
				// With a positive rangeMin, EQUAL compares the distance with rangeMin instead of
				// range, using exact float equality.
				return rangeMin > 0 ? (rangeMin == dis) : dis == range;
			case CheckType.UP_AND_EQUAL:
				return rangeMin > 0 ? (rangeMin >= dis && dis >= range) : dis >= range;
			case CheckType.DOWN_AND_EQUAL:
				return rangeMin > 0 ? (rangeMin <= dis && dis <= range) : dis <= range;
			default:
				return false;
		}
	}

	public void setPlayerTranLook()
	{
		setPlayerTran();
	}

	public void setPlayerTran()
	{
		// The player transform is fetched again from GameManager, then chased and looked at.
		playerTran = GameManager.instens.getPlayerTran();
		SetTarget( playerTran );
		lookPlayer();
	}

	public void lookPlayer()
	{
		if( looker ) {
			looker.Target = playerTran;
		}
	}

	public void setTargetTranLook()
	{
		setTargetTran();
		lookTarget();
	}

	public void setTargetTran()
	{
		SetTarget( chaseTran );
	}

	public void lookTarget()
	{
		if( looker ) {
			looker.Target = chaseTran;
		}
	}

	public void setNullTran()
	{
		SetTarget( null );
	}

	public void lookNull()
	{
		if( looker ) {
			looker.Target = null;
		}
	}

	public void callAttack()
	{
		animal.Attack1 = true;
	}

    public void playerActionOn()
    {
		isCheckPlayer = true;
	}
	public void playerActionOff()
	{
		isCheckPlayer = false;
	}

	public void targetActionOn()
	{
		isCheckChase = true;
	}
	public void targetActionOff()
	{
		isCheckChase = false;
	}

	public void fallOnDoberman()
    {
		animal.fallON();
		if(fallAction != null ) {
			fallAction.action();
        }
    }

	public void sendTag(string tag)
	{
		bool reCheck = true;
		// Only playerList and chaseList are searched, and only the first match is changed. Their
		// entries are the same objects held in the up, down and equal lists, so re-arming here
		// takes effect in checkRangeList.
		for( int i = 0; reCheck && i < playerList.Count; i++ ) {
			if( tag == playerList[i].tag ) {
				playerList[i].isEnable = playerList[i].isMany;
				reCheck = false;
			}
		}

		for( int i = 0; reCheck && i < chaseList.Count; i++ ) {
			if( tag == chaseList[i].tag ) {
				chaseList[i].isEnable = chaseList[i].isMany;
				reCheck = false;
			}
		}
	}

	/// <summary>
	/// Replaces the chase target and at once chases and looks at it; chase entries are rebound
	/// to the new target.
	/// </summary>
	public void setTargetTran(Transform target)
	{
		// Chase entries are rebound so that rangeCheck and the target-match test follow the new
		// transform.
		chaseTran = target;
		for( int i = 0; i < chaseList.Count; i++ ) {
			chaseList[i].target = target;
		}
		setTargetTranLook();
	}

	public Transform getTargetTran()
	{
		return chaseTran;
	}
}
