/*
 * Tracks a three-stage door sequence. checkCount is the stage being tested, and nowChecker counts
 * checkOut calls. Each checkPlayer either fires breakOver when the player is inside the current
 * door, caseOver when no further checkOut has come in, or advances the stage. endAction fires when
 * both counters reach 3.
 */
using UnityEngine;

public class AI_Cobra : MonoBehaviour
{
	[SerializeField]
	[Tooltip("ReedOnly")]
	private int checkCount = 0;
	[SerializeField]
	[Tooltip("ReedOnly")]
	private int nowChecker = 0;

	[SerializeField]
	private EventTriggerDoor firstDoor;
	[SerializeField]
	private EventTriggerDoor secondDoor;
	[SerializeField]
	private EventTriggerDoor thirdDoor;

	[SerializeField]
	private ActionEvent breakOver;
	[SerializeField]
	private ActionEvent caseOver;
	[SerializeField]
	private ActionEvent endAction;

	private PlayerCtrl playerCtrl;

	[SerializeField]
	private bool isDebug;

	private bool checkLife = true;

	private void Start()
	{
		if( playerCtrl == null ) {
			playerCtrl = GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>();
		}
	}

	public void checkEnd()
	{
		checkLife = false;
		endAction.action();
	}

	public void checkPlayer()
	{
		// After checkEnd, every further check is ignored.
		if( checkLife == false ) {
			return;
		}
		bool playerIn = false;

		switch( checkCount ) {
			case 0:
				playerIn = firstDoor.checkInPlayer();
				break;
			case 1:
				playerIn = secondDoor.checkInPlayer();
				break;
			case 2:
				playerIn = thirdDoor.checkInPlayer();
				break;
			default:
				Debug.Log( "여기 들어오면 무의미함" );
				break;
		}

		if( playerIn ) {
			if( isDebug ) {
				Debug.Log( "다리위에있는 플레이어 사망함" );
			}
			breakOver.action();
		} else if( nowChecker <= checkCount ) {
			if( isDebug ) {
				Debug.Log( "플레이어 갇혔어요" );
			}
			//갇힘
			caseOver.action();
		} else {
			if( isDebug ) {
				Debug.Log( "플레이어 없어요" );
			}
			checkCount++;
			if( checkCount == 3 && nowChecker == 3 ) {
				endAction.action();
			}
		}
	}

	public void cobraClear()
    {
		endAction.action();
    }

	public void checkOut()
	{
		nowChecker++;
	}
}
