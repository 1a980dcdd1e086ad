/*
 * Sets FMOD emitter parameters when this action fires, in a way chosen separately for each entry
 * of changerList. On the first call, firstSet resolves each entry's emitter, either taken from a
 * caller or copied onto this object, and seeds Rotate entries. changerCall then handles each entry
 * by its changeType, either at once or through a coroutine: Timer blends from start to end over
 * time, and DelayTime sets the start value and then the end value after a wait. Entries hold
 * running state, such as Rotate's current value in useValue, from one call to the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/SoundFMOD/FMOD_ChangeValue")]
public class ActionFMOD_ChangeValue : ActionEvent
{
	/// <summary>
	/// Makes the emitter setup in firstSet run only on the first action, so emitters are not copied
	/// again on later calls.
	/// </summary>
	private bool isFirstSet = false;
	[SerializeField]
	[Tooltip("changeType : 체인지 방식"+
	"parameterName : 변수명"+
	"changeValue : 변경값(시작값)"+
	"changeValueMax : 변경끝값 None일땐 사용안함"+
	"time : 시간변동시 딜레이"+
	"minTarget : 위치변동시 최대거리"+
	"maxTarget : 위치변동시 최소거리"+
	"studio : 뱅크 컴포넌트")]
	List<FMODValueChangerSetting> changerList = new List<FMODValueChangerSetting>();

	/// <summary>
	/// Settings for one entry; studio and useValue are rewritten at runtime and keep their new
	/// values between calls.
	/// </summary>
	[System.Serializable]
	public class FMODValueChangerSetting
	{
		// 스튜디오 셋팅
		public FMODUnity.StudioEventEmitter studio;	// 사운드 출력 컴포넌트
		public ActionFMOD_PlayCall caller;			// 공유 가능 리피트 트리거
		public bool isStudioCopy = false;			// 스튜디오 컴포넌트 복사여부 // 공유 사용시 NONE

		public string studioCONTENT = null;			// 사운드 ID
		public bool isPlay = false;					// 타입 셋팅 후 플레이여부 체크

		// 밸류 체크 시스템
		public FMODChangeType changeType;			// 사용할 타입
		public string parameterName;				// 참조할 인스펙터 이름
		public float changeValue;					// 변경값(시작값)
		public float changeValueMax;				// 끝값/ None일 경우 사용안함
		public float time;							// 타이머 셋팅 및 딜레이 시간
		public bool isRealTime = false;				// 시간값 체크 Deltatime or unscaled Deltatime
		// 위치 값 체크 시스템
		public Transform minTarget;					// 가장 가까운 값
		public Transform maxTarget;					// 가장 먼 값
		// 각도 값 체크 시스템
		public float unit;							// 변화량
		public float useValue = 0;					// 변화될 값 캐싱
		public ActionEvent action;					// 연계 이벤트
	}

	private void firstSet()
	{
		for(int i=0; i<changerList.Count; i++)
		{
			// A caller with a different emitter wins. With no caller, or a caller already sharing
			// this emitter, isStudioCopy decides whether to copy.
			if(changerList[i].caller != null && changerList[i].studio != changerList[i].caller.studio)
			{
				changerList[i].studio = changerList[i].caller.studio;
			}
			else if(changerList[i].isStudioCopy)
			{
				changerList[i].studio = solidTooth.CopyComponent<FMODUnity.StudioEventEmitter>(changerList[i].studio , gameObject);
				changerList[i].studio.targetPos = transform;
			}

			if(changerList[i].changeType == FMODChangeType.Rotate)
			{
				changerList[i].useValue = changerList[i].changeValue;
			}
		}
	}

    public override void action ()
	{
		if(!isFirstSet)
		{
			isFirstSet = true;
			firstSet();
		}
    	// Timer and DelayTime only start coroutines here, so base.action runs before their values
    	// finish changing.
    	changerCall();
		base.action ();
    }

	public void changerCall()
	{
		for(int i=0; i<changerList.Count;i++)
		{
			switch(changerList[i].changeType)
			{
				case FMODChangeType.None:

					changerList[i].studio.SetParameter( changerList[i].parameterName, changerList[i].changeValue );

					if(changerList[i].isPlay)
					{
						if(changerList[i].time >0f)
						{
							// The parameter is set at once, and Play is called by name after time
							// seconds.
							changerList[i].studio.Invoke("Play", changerList[i].time );
						}
						else
						{
							changerList[i].studio.Play();
						}
					}
					break;

				case FMODChangeType.Timer:
					StartCoroutine( timerChanger(changerList[i]) );
					break;
				
				case FMODChangeType.Range:
					break;
				
				case FMODChangeType.Rotate:
					if(changerList[i].isPlay) changerList[i].studio.Play();
					changerList[i].studio.SetParameter( changerList[i].parameterName, changerList[i].useValue );
					// Example: changeValue 0, unit 30, changeValueMax 90 sends 0, 30, 60, 90 and
					// then 0 again on successive calls. The value is sent before the step, so the
					// max itself is sent once per cycle.
					changerList[i].useValue += changerList[i].unit;
					if(changerList[i].useValue > changerList[i].changeValueMax)
					{
						changerList[i].useValue = changerList[i].changeValue;
					}
					break;

				case FMODChangeType.Power:
					// Power sends useValue as stored; this class never changes useValue for Power
					// entries.
					changerList[i].studio.SetParameter( changerList[i].parameterName, changerList[i].useValue );
					break;

				case FMODChangeType.DelayTime:
					StartCoroutine( delayTimeChanger(changerList[i]) );
					break;
			}
		}
	}

	public IEnumerator delayTimeChanger(FMODValueChangerSetting changer)
	{
		changer.studio.SetParameter( changer.parameterName, changer.changeValue );

		if(changer.isPlay)
		changer.studio.Play();

		yield return new WaitForSeconds(changer.time);

		changer.studio.SetParameter( changer.parameterName, changer.changeValueMax );
	}

	IEnumerator timerChanger(FMODValueChangerSetting changer)
	{
		var sTemp = 0f;
		var waitTime = new WaitForEndOfFrame();

		// Example: 0 to 10 over time 2 with 0.5s frames sends 2.5, 5, 7.5, 10. If the last frame
		// carries sTemp past time, the value overshoots too, and the line after the loop pins it
		// back.
		while(sTemp< changer.time)
		{
			sTemp += changer.isRealTime? Time.unscaledDeltaTime : Time.deltaTime;
			changer.studio.SetParameter( changer.parameterName, 
			changer.changeValue + (changer.changeValueMax - changer.changeValue) * (sTemp/changer.time) );
			yield return waitTime;
		}
		
		// With time zero or less the loop is skipped and only this end value is sent.
		changer.studio.SetParameter( changer.parameterName, changer.changeValueMax );
	}
}
