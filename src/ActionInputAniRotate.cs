/*
 * Turns a drag into playback speed for a looping rotation animation. On release it eases the
 * animation to the nearest of maxAngleAxis stops spaced 1/maxAngleAxis apart, wrapping past the
 * end so the last stop leads back to the first. startPos and ingPos drive speed from viewport
 * movement; endPos and focusOutAction start the endRotate coroutine, which picks the stop, turns
 * toward it and fires that stop's action. isSelectOff, set by focusOutAction, blocks input until
 * the settle ends, then runs selectOffAction once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/Input/ActionInputAniRotate")]
public class ActionInputAniRotate : ActionEvent
{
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

	/// <summary>
	/// Run by focusOutAction before the settle; when both it and selectOffAction are null, the
	/// player is reset instead.
	/// </summary>
	[SerializeField]
	[Tooltip("회전이 시작하기전에 실행되는 마지막액션")]
	private ActionEvent endAction;


	[SerializeField]
	[Tooltip("회전이 완료되고 실행되는 마지막액션")]
	private ActionEvent selectOffAction;

	/// <summary>
	/// 에니미에션 스피드 태그값
	/// </summary>
	[SerializeField]
	private string rotateAniTag = "RotateSpeed";
	//나누는 방향
	[SerializeField]
	private int maxAngleAxis=4;

	//설정에서 가져와야 하는 스피드
	[SerializeField]
	private float rotateSpeed = 1;

	[Header("ReadOnly")]
	//처음 입력이 들어와서 셋팅했는지 확인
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
	[SerializeField]
	private float nowAngle;
	[SerializeField]
	private float nextAngle;

	//더이상 움직이지 않을때 셋팅해준다.
	[SerializeField]
	private bool isSelectOff;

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
	/// Pads angleActions with nulls so every stop index has a slot. No stop sits at 1, since 1 and
	/// 0 are the same point on a loop: 4 stops sit at 0, 0.25, 0.5 and 0.75.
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

		rUnit = 1.0f / maxAngleAxis;
	}

	public override void action()
	{
		focusOutAction();
		base.action();
	}


	//돌아가는것에 필요한 셋팅 
	void firstSetting(Vector3 firstPos)
	{
		// Cancels any settle and zeroes both animator speeds to halt the rotation where it is,
		// then restarts the sound at its low end.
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
	/// Ignored completely after a focus-out until the settle finishes. Outside the SItem state it
	/// calls endPos only while a settle coroutine handle is held; otherwise it records the start
	/// point for flick detection.
	/// </summary>
	public override void startPos(Vector3 startPos)
	{
		if (isSelectOff)
		{
			return;
		}
		if (MovePoint.instens.getPointState() != PointState.SItem)
		{
			if (endRotateCor != null)
			{
				endPos(startPos);
			}
			return;
		}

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
		if (isSelectOff)
		{
			return;
		}
		if (MovePoint.instens.getPointState() != PointState.SItem)
		{
			if (endRotateCor != null)
			{
				endPos(ingPos);
			}
			return;
		}

		ingPos = Camera.main.ScreenToViewportPoint(ingPos);
		ingPosRemember = ingPos;
		// The first move after a settle only re-initializes, so the delta starts from this point.
		if (!isFirstInput)
		{
			firstSetting(ingPos);
			return;
		}

		// Drag speed here has no cap and no isReturnRotate sign; a 0.02 viewport step at deltaTime
		// 0.016 and rotateSpeed 1 gives 0.00032.
		float speed = rotateDirectionVelue(agoPos - ingPos);
		speed *= Time.deltaTime * rotateSpeed;

		if (handleAni != null)
		{
			handleAni.SetFloat("RotateSpeed", speed);
		}

		if (rotateAni != null)
		{
			rotateAni.SetFloat(rotateAniTag, speed);
		}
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
	/// Only the first call starts a settle; isRotating blocks repeats until the coroutine ends or
	/// firstSetting clears it.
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
	/// Steps through end-of-frame waits: wrap and freeze, pick a stop, turn toward it at a fixed
	/// speed, then pin it and fire the stop's action.
	/// </summary>
	IEnumerator endRotate()
	{
		WaitForEndOfFrame wait = new WaitForEndOfFrame();

		rotateStateInfo = rotateAni.GetCurrentAnimatorStateInfo(0);
		if (handleAni != null)
		{
			rotateStateInfoHandle = handleAni.GetCurrentAnimatorStateInfo(0);
		}

		// Wraps normalizedTime into 0..1, turning 1.3 into 0.3 and -0.3 into 0.7; replaying at
		// that time discards the loops already turned.
		nowAngle = rotateStateInfo.normalizedTime;
		if (nowAngle < 0)
		{
			nowAngle = 1 + (nowAngle % 1);
		}
		else
		{
			nowAngle = (nowAngle % 1);
		}
		rotateAni.Play(0, -1, nowAngle);
		if (handleAni != null)
		{
			handleAni.Play(0, -1, nowAngle);
		}
		yield return wait;

		rotateAni.SetFloat(rotateAniTag, 0.0f);

		if (handleAni != null)
		{
			handleAni.SetFloat("RotateSpeed", 0);
		}

		float nowAngleRemain = nowAngle % rUnit;
		int nowAngleNum = (int)(nowAngle / rUnit);
		bool isAngleUP = false;


		// With rUnit 0.25, a time of 0.9 gives index 3 with remainder 0.15, so the index becomes
		// 4, past the last stop. The animation is replayed at -0.1 so it can move up to 0, which
		// is stop 0 after the modulo.
		if (nowAngleRemain >= rUnit * 0.5f)
		{
			nowAngleNum++;

			if (nowAngleNum >= maxAngleAxis)
			{
				rotateAni.Play(0, -1, nowAngle - 1);
				if (handleAni != null)
				{
					handleAni.Play(0, -1, nowAngle - 1);
				}
			}
			isAngleUP = true;
		}

		nowAngleNum = nowAngleNum % maxAngleAxis;

		// The settle speed is 0.1 times this factor: 0.1 normally and 0.5 after a flick.
		float isAddSpeed = 1;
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
			// The flick threshold here is 0.03 viewport units, and isReturnRotate does not flip
			// the flick direction.
			if (checkDis > 0.03)
			{
				int firstPadActiveRotate = solidTooth.directionFloat(rotateDirectionVelue(disRemember));
				nowAngleNum += firstPadActiveRotate;
				if (firstPadActiveRotate != 0)
				{
					isAddSpeed = 5;
					isAngleUP = firstPadActiveRotate > 0 ? true : false;
				}
			}
		}

		// Indices wrap across the seam. From stop 3 of 4, a forward flick gives 4, which becomes 0
		// with target 1, the end of the loop. From stop 0, a backward flick gives -1, which
		// becomes 3 with target 0.75 - 1 = -0.25, so the animation turns down past 0.
		if (nowAngleNum >= maxAngleAxis)
		{
			nowAngleNum -= maxAngleAxis;
			nowAngleNum = nowAngleNum % maxAngleAxis;
			nextAngle = 1;
		}
		else if (nowAngleNum < 0)
		{
			nowAngleNum += maxAngleAxis;
			nowAngleNum = nowAngleNum % maxAngleAxis;
			nextAngle = 0 + (rUnit * nowAngleNum) - 1;
		}
		else
		{
			nowAngleNum = nowAngleNum % maxAngleAxis;

			nextAngle = rUnit * nowAngleNum;
		}

		yield return wait;

		// isReturnRotate reverses the animator direction only; the loop below still compares
		// against nextAngle according to isAngleUP.
		if (isAngleUP)
		{
			rotateAni.SetFloat(rotateAniTag, (isReturnRotate ? -0.1f : 0.1f) * isAddSpeed);
			if (handleAni != null)
			{
				handleAni.SetFloat("RotateSpeed", (isReturnRotate ? -0.1f : 0.1f) * isAddSpeed);
			}
		}
		else
		{
			rotateAni.SetFloat(rotateAniTag, (isReturnRotate ? 0.1f : -0.1f) * isAddSpeed);
			if (handleAni != null)
			{
				handleAni.SetFloat("RotateSpeed", (isReturnRotate ? 0.1f : -0.1f) * isAddSpeed);
			}
		}
		// Polls each frame until the animation reaches or passes nextAngle; a new touch ends it
		// through firstSetting.
		while (isRotating)
		{
			nowAngle = rotateAni.GetCurrentAnimatorStateInfo(0).normalizedTime;
			if (isAngleUP ? nowAngle >= nextAngle : nowAngle <= nextAngle)
			{
				break;
			}
			yield return wait;
		}
		// Clearing endRotateCor tells startPos and ingPos that no settle is held.
		if (isRotating)
		{
			yield return wait;
			isRotating = false;
			isFirstInput = false;
			endRotateCor = null;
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

			// selectOffAction runs only for a settle started by focus-out; clearing isSelectOff
			// then reopens input.
			if (isSelectOff && selectOffAction != null)
			{
				selectOffAction.action();
			}
			isSelectOff = false;
			nowAngle = rotateAni.GetCurrentAnimatorStateInfo(0).normalizedTime;
		}
	}

	/// <summary>
	/// Locks input through MovePoint and clears firstTouch so the settle goes to the nearest stop
	/// without a flick step. It runs endAction, or resets the player when neither action is set,
	/// then marks the select-off and settles.
	/// </summary>
	public override void focusOutAction()
	{
		MovePoint.instens.inputLockOn();
		firstTouch = false;
		if (endAction != null)
		{
			endAction.action();
		}
		else if (selectOffAction == null)
		{
			MovePoint.instens.resetPlayer(1);
		}
		isSelectOff = true;
		endPos(Vector3.zero);
	}


	/// <summary>
	/// Returns the delta component along the drag axis, with y winning when both flags are set, and
	/// stores its direction in handDir.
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
		// Moves only rotateAni to stop angleNum at normalized time angleNum * rUnit, for example
		// 0.5 for stop 2 of 4; nowAngle receives the index.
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

}
