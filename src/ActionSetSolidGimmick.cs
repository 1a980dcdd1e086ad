/*
 * Gives sItem to MovePoint as the current gimmick when fired. Flags then choose whether to also
 * show the gimmick close button, release the input lock and disable sItem's collider before the
 * chain continues.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/Set/SetSolidGimmick")]
public class ActionSetSolidGimmick : ActionEvent
{
	[SerializeField]
	private SEventObject sItem;

	[SerializeField]
	private bool isInputLockOff;
	[SerializeField]
	[Tooltip("기믹 사용 중지 버튼일 필요할때")]
	private bool isGimmickOffBtn;
	[SerializeField]
	private bool isColliderOff;

	public override void action ()
	{
		MovePoint.instens.setSolidGimmick( sItem );
		if(isGimmickOffBtn)
		{
			GameManager.instens.gimmickCloseOn();
		}

		if(isInputLockOff)
		{
			MovePoint.instens.inputLockOff();
		}

		// The collider is only touched when sItem has one; a missing collider is skipped silently.
		if(isColliderOff && sItem.GetComponent<Collider>() != null)
		{
			sItem.GetComponent<Collider>().enabled = false;
		}

	    base.action ();
	}


}
