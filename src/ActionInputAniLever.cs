/*
 * Turns a drag on screen into playback speed for a lever animation. On release it eases the
 * animation to the nearest of maxAngleAxis evenly spaced stops between normalized time 0 and 1,
 * then runs the action set for that stop. startPos and ingPos read the pointer in viewport units
 * and drive the speed; endPos, also reached through focusOutAction, starts the endRotate coroutine
 * that snaps and settles. A new touch calls firstSetting, which stops any settle in progress, so
 * the shared flags isFirstInput, isRotating and isSelectOffCall decide which step runs next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/Input/ActionInputAniLever")]
public class ActionInputAniLever : ActionEvent
{
	/// <summary>
	/// Its x or y flag picks the drag axis; rotateDirectionVelue reads y last, so when both are set
	/// y is used.
	/// </summary>
	[SerializeField]
	[Tooltip("드레그하는 방향 (X,Y)")]
	private XYZ dragAixs;

	[SerializeField]
	private Animator rotateAni;

	[SerializeField]
	[Tooltip("회전 방향 반대로 해야할때 체크")]
	private bool isReturnRotate;

	[SerializeField]
	private Animator handleAni;

	[SerializeField]
	private ActionFMOD_PlayCall caller;

	[SerializeField]
	private string fSoundTag;

	[SerializeField]
	private ActionEvent selectOffAction;

	/// <summary>
	/// Set by focusOutAction; while true, touches only trigger a settle, and the end of that settle
	/// runs selectOffAction or resets the player.
	/// </summary>
	[SerializeField]
	private bool isSelectOffCall;

	/// <summary>
	/// 에니미에션 스피드 태그값
	/// </summary>
	[SerializeField]
	private string rotateAniTag = "RotateSpeed";
	/// <summary>
	/// 나누는 방향
	/// </summary>
	[SerializeField]
	private int maxAngleAxis=4;

	/// <summary>
	/// Multiplies the per-frame viewport drag delta, together with Time.deltaTime, into animator
	/// speed.
	/// </summary>
	[SerializeField]
	private float rotateSpeed = 1;
	/// <summary>
	/// 손잡이가 회전할때의 최소 최대 범위 -값이면 무제한
	/// </summary>
	[SerializeField]
	private float rotateRealSpeedMax=-1;

	[Header("ReadOnly")]
	/// <summary>
	/// 처음 입력이 들어와서 셋팅했는지 확인
	/// </summary>
	[SerializeField]
	[Tooltip("처음 입력이 들어와서 셋팅했는지 확인")]
	private bool isFirstInput;
	[SerializeField]
	private bool isRotating;
	//각도가 설정되어있는 리스트
	[SerializeField]
	private List<ActionEvent> angleActions = new List<ActionEvent>();



	//각도를 나누는 단위
	[SerializeField]
	private float rUnit;
	/// <summary>
	/// Normalized lever time read when a settle starts and ends; changeAngle stores a stop index
	/// here instead.
	/// </summary>
	[SerializeField]
	private float nowAngle;
	[SerializeField]
	private float nextAngle;

	//손잡이가 돌아갈때 소리 백터 Min Max
	[SerializeField]
	private Vector2 fSoundRange = Vector2.zero;

	//이전 값 포인트
	private Vector3 agoPos;
	//핸들 방향
	private int handDir;
	private AnimatorStateInfo rotateStateInfo;
	private AnimatorStateInfo rotateStateInfoHandle;
	//처음 눌렀을때 각도
	private Vector3 firstPosRemember;
	//누르고 드래그했을때의 위치
	private Vector3 ingPosRemember;
	//처음 터치한 제스쳐 인가?
	private bool firstTouch;
	/// <summary>
	/// 코루틴 마무리
	/// </summary>
	private Coroutine endRotateCor;


	/// <summary>
	/// Pads angleActions with nulls up to maxAngleAxis so endRotate can index any stop, then sets
	/// the stop spacing: with 4 stops rUnit is 1/3, giving stops at 0, 0.333, 0.667 and 1, so
	/// maxAngleAxis must be at least 2 for a finite spacing.
	/// </summary>
	private void Awake()
	{
		if (rotateAni == null)
		{
			Debug.Log(gameObject.name + " : 돌릴 애니메이션이 없습니다 확인하세요 - " + CONTENTS);
			this.enabled = false;
			return;
		}

		for (int i = angleActions.Count; i < maxAngleAxis; i++)
		{
			angleActions.Add(null);
		}

		rotateStateInfo = rotateAni.GetCurrentAnimatorStateInfo(0);

		rUnit = 1.0f / (maxAngleAxis - 1);
	}

	/// <summary>
	/// Ends focus first, so the lever settles and takes the select-off path, before the base action
	/// runs.
	/// </summary>
	public override void action()
	{
		focusOutAction();
		base.action();
	}

	//돌아가는것에 필요한 셋팅 
	void firstSetting(Vector3 firstPos)
	{
		// Clears the focus-out flag so a new grab overrides it, cancels any settle coroutine and
		// zeroes both animator speeds so the lever halts where it is, then restarts the sound at
		// its low end.
		isSelectOffCall = false;

		isFirstInput = true;
		isRotating = false;
		agoPos = firstPos;
		//돌고 있는 코루틴이 있다면 지워준다.
		if (endRotateCor != null)
		{
			StopCoroutine(endRotateCor);
			endRotateCor = null;
		}

		//에니미에션 스피드를 지우긴 하지만 현재 돌아감을 멈추기 위해서
		if (handleAni != null)
		{
			handleAni.SetFloat("RotateSpeed", 0);
		}
		//에니미에션 스피드를 지우긴 하지만 현재 돌아감을 멈추기 위해서
		if (rotateAni != null)
		{
			rotateAni.SetFloat(rotateAniTag, 0);
		}
		if (caller != null && caller.studio != null)
		{
			caller.studio.SetParameter(fSoundTag, fSoundRange.x);
			caller.studio.Play();
		}
	}



	/// <summary>
	/// Outside the SItem point state, or after a focus-out, input is not a drag: it only starts a
	/// settle, and only when no settle coroutine handle is held. Otherwise it records the start
	/// point and opens a 0.25 second flick window.
	/// </summary>
	public override void startPos(Vector3 startPos)
	{
		if (MovePoint.instens.getPointState() != PointState.SItem || isSelectOffCall)
		{
			if (endRotateCor == null)
			{
				endPos(startPos);
			}
			return;
		}

		// Viewport units run 0 to 1 across the screen, so drag distances and the 0.05 flick
		// threshold are independent of resolution.
		startPos = Camera.main.ScreenToViewportPoint(startPos);
		firstPosRemember = startPos;
		ingPosRemember = startPos;
		firstTouch = true;

		firstSetting(startPos);
		StartCoroutine(firstTouchDeley());
	}

	IEnumerator firstTouchDeley()
	{
		yield return new WaitForSeconds(0.25f);
		firstTouch = false;
	}

	public override void ingPos(Vector3 ingPos)
	{
		if (MovePoint.instens.getPointState() != PointState.SItem || isSelectOffCall)
		{
			if (endRotateCor == null)
			{
				endPos(ingPos);
			}
			return;
		}

		ingPos = Camera.main.ScreenToViewportPoint(ingPos);
		ingPosRemember = ingPos;
		// The first move after a settle only re-initializes, so the delta is taken from this point
		// and not from a stale agoPos.
		if (!isFirstInput)
		{
			firstSetting(ingPos);
			return;
		}

		// A 0.02 viewport step at deltaTime 0.016 and rotateSpeed 1 gives 0.00032, negated when
		// isReturnRotate is set, then clamped to ±rotateRealSpeedMax when that is positive.
		float speed = rotateDirectionVelue(agoPos - ingPos);
		speed *= Time.deltaTime * rotateSpeed * (isReturnRotate ? -1 : 1);
		if (rotateRealSpeedMax > 0)
		{
			speed = solidTooth.MinMaxRange(-rotateRealSpeedMax, rotateRealSpeedMax, speed);
		}

		if (handleAni != null)
		{
			handleAni.SetFloat("RotateSpeed", speed);
		}

		if (rotateAni != null)
		{
			rotateAni.SetFloat(rotateAniTag, speed);
		}
		//최대치 확인
		leverOverLock();
		// The sound parameter moves linearly from fSoundRange.x to fSoundRange.y as |speed| goes
		// from 0 to 1, capped at 1.
		if (caller != null && caller.studio != null)
		{
			float absSpeed = solidTooth.absFloat(speed);
			if (absSpeed > 1)
				absSpeed = 1;
			caller.studio.SetParameter(fSoundTag, fSoundRange.x + (fSoundRange.y - fSoundRange.x) * absSpeed);
		}

		agoPos = ingPos;
	}

	/// <summary>
	/// Only the first call starts a settle; isRotating blocks repeats until the coroutine finishes
	/// or firstSetting clears it. Clearing isFirstInput makes the next drag re-initialize.
	/// </summary>
	public override void endPos(Vector3 endPos)
	{
		if (!isRotating)
		{
			isRotating = true;
			isFirstInput = false;


			if (handleAni != null)
			{
				handleAni.SetFloat("RotateSpeed", 0);
			}
			endRotateCor = StartCoroutine(endRotate());
		}
	}

	/// <summary>
	/// Works in stages separated by end-of-frame waits: it freezes the lever at its current time,
	/// picks a target stop, drives toward it at a fixed speed, then pins it there and fires that
	/// stop's action.
	/// </summary>
	IEnumerator endRotate()
	{
		WaitForEndOfFrame wait = new WaitForEndOfFrame();

		rotateStateInfo = rotateAni.GetCurrentAnimatorStateInfo(0);
		if (handleAni != null)
		{
			rotateStateInfoHandle = handleAni.GetCurrentAnimatorStateInfo(0);
		}

		// normalizedTime can run past 0 or 1, so it is clamped, and replaying both animators at
		// that time with zero speed freezes them there.
		nowAngle = rotateStateInfo.normalizedTime;
		if (nowAngle < 0)
		{
			nowAngle = 0;
		}
		else if (nowAngle > 1)
		{
			nowAngle = 1;
		}
		rotateAni.SetFloat(rotateAniTag, 0.0f);

		if (handleAni != null)
		{
		    handleAni.SetFloat("RotateSpeed", 0);
		}
		
		rotateAni.Play(0, -1, nowAngle);
		if (handleAni != null)
		{
		    handleAni.Play(0, -1, nowAngle);
		}
		yield return wait;

		// Rounds to the nearest stop. With rUnit 1/3, a time of 0.6 gives index 1 with remainder
		// 0.267, at least half a unit, so it becomes index 2 moving up; a time of 0.45 leaves
		// remainder 0.117, so it stays at index 1 and moves down.
		float nowAngleRemain = nowAngle % rUnit;
		int nowAngleNum = (int)(nowAngle / rUnit);
		bool isAngleUP = false;

		if (nowAngleRemain >= rUnit * 0.5f)
		{
		    nowAngleNum++;
		    
		    if (nowAngleNum >= maxAngleAxis)
		    {
				Debug.Log("1을 넘을수 없는 구조 " + nowAngle);
		    }
		    isAngleUP = true;
		}
		nowAngleNum = nowAngleNum % maxAngleAxis;

		// The settle speed is 0.1 times this factor: 0.2 normally and 0.5 after a flick.
		float isAddSpeed = 2;
		// A release inside the flick window, with more than 0.05 viewport units of travel along
		// the axis, moves one more stop; the sign of the helper result picks the direction,
		// reversed by isReturnRotate.
		if (firstTouch)
		{
		    Vector3 disRemember = firstPosRemember - ingPosRemember;
		    float checkDis = 0;
		    if (dragAixs.x)
		    {
		        checkDis = solidTooth.absFloat(disRemember.x);
		    }
		    else if (dragAixs.y)
		    {
		        checkDis = solidTooth.absFloat(disRemember.y);
		    }
		    if (checkDis > 0.05f)
		    {
		        int firstPadActiveRotate = solidTooth.directionFloat(rotateDirectionVelue(disRemember)) * (isReturnRotate ? -1 : 1);
		        nowAngleNum += firstPadActiveRotate;
		        if (firstPadActiveRotate != 0)
		        {
		            isAddSpeed = 5;
		            isAngleUP = firstPadActiveRotate > 0 ? true : false;
		        }
		    }
		}

		// Out-of-range indices clamp to the end stops rather than wrap, since the lever has two
		// fixed ends.
		if (nowAngleNum >= maxAngleAxis)
		{
			nowAngleNum = maxAngleAxis - 1;
			nextAngle = 1;
		}
		else if (nowAngleNum < 0)
		{
			nowAngleNum = 0;
			nextAngle = 0;
		}
		else
		{
			nowAngleNum = nowAngleNum % maxAngleAxis;
			nextAngle = rUnit * nowAngleNum;
		}

		yield return wait;
		if (isAngleUP)
		{
			rotateAni.SetFloat(rotateAniTag, 0.1f * isAddSpeed);
			if (handleAni != null)
			{
				handleAni.SetFloat("RotateSpeed", 0.1f * isAddSpeed);
			}
		}
		else
		{
			rotateAni.SetFloat(rotateAniTag, -0.1f * isAddSpeed);
			if (handleAni != null)
			{
				handleAni.SetFloat("RotateSpeed", -0.1f * isAddSpeed);
			}
		}
		// Polls each frame until the animation reaches or passes nextAngle in the travel
		// direction; a new touch ends it through firstSetting.
		while (isRotating)
		{
			nowAngle = rotateAni.GetCurrentAnimatorStateInfo(0).normalizedTime;
			if (isAngleUP ? nowAngle >= nextAngle : nowAngle <= nextAngle)
			{
				break;
			}
			Debug.Log("레버 조정중");
			yield return wait;
		}
		// Pinning both animators to nextAngle removes any overshoot from the last frame.
		if (isRotating)
		{
			isRotating = false;
			isFirstInput = false;
			rotateAni.SetFloat(rotateAniTag, 0);

			if (handleAni != null)
			{
				handleAni.SetFloat("RotateSpeed", 0);
				handleAni.Play(0, -1, nextAngle);
			}
			if (caller != null && caller.studio != null)
			{
				caller.studio.SetParameter(fSoundTag, fSoundRange.x);
				caller.studio.Stop();
			}

			rotateAni.Play(0, -1, nextAngle);

			//실제 각도별로 일어날 이벤트
			if (angleActions[nowAngleNum] != null)
			{
				angleActions[nowAngleNum].action();
			}
			nowAngle = rotateAni.GetCurrentAnimatorStateInfo(0).normalizedTime;

			if (isSelectOffCall)
			{
				isSelectOffCall = false;
				if (selectOffAction != null)
				{
					selectOffAction.action();
				}
				else
				{
					MovePoint.instens.resetPlayer(1);
				}
			}
			yield return wait;
		}
	}

	public override void focusOutAction()
	{
		isSelectOffCall = true;
		endPos(Vector3.zero);
	}


	/// <summary>
	/// Returns the delta component along the drag axis and records its direction in handDir; the
	/// result is 0 when neither axis is set.
	/// </summary>
	private float rotateDirectionVelue(Vector3 value)
	{
		float rotateSpeed = 0;
		if (dragAixs.x)
		{
			handDir = solidTooth.directionFloat(value.x);
			rotateSpeed = value.x;
		}
		if (dragAixs.y)
		{
			handDir = solidTooth.directionFloat(value.y);
			rotateSpeed = value.y;
		}

		return rotateSpeed;
	}

	/// <summary>
	/// 강제로 각도 변경
	/// </summary>
	/// <param name="angleNum"></param>
	public void changeAngle(int angleNum)
	{
		// Moves only rotateAni to stop angleNum at normalized time angleNum * rUnit; for example,
		// stop 2 of 4 gives 0.667. nowAngle receives the index, not the time.
		if (angleNum < 0)
		{
			Debug.Log("0보다 작은 앵글은 없음");
			return;
		}
		if (angleNum > maxAngleAxis)
		{
			Debug.Log("MaxAngle보다 큼");
			return;
		}
		Debug.Log("앵글 변경하러 들어옵니다 : " + ((float)angleNum / (float)maxAngleAxis));
		nowAngle = angleNum;
		rotateAni.Play(0, -1, angleNum * rUnit);
	}

	/// <summary>
	/// 레버와 손잡이 최대치 각도 넘지 못하게 
	/// </summary>
	bool leverOverLock()
	{
		// When the lever's normalized time has left 0..1, replays both animators at the nearest
		// end so a drag cannot wind past it; returns whether it clamped.
		AnimatorStateInfo stateInfo = rotateAni.GetCurrentAnimatorStateInfo(0);
		float nowAngle = stateInfo.normalizedTime;
		bool isCheck = false;

		if (nowAngle < 0)
		{
			nowAngle = 0;
			isCheck = true;
		}
		else if (nowAngle > 1)
		{
			nowAngle = 1;
			isCheck = true;
		}
		if (isCheck)
		{
			rotateAni.Play(0, -1, nowAngle);
			if (handleAni != null)
			{
				handleAni.Play(0, -1, nowAngle);
			}
		}
		return isCheck;
	}
}
