using UnityEngine;

[AddComponentMenu("ActionSolid/UI/ActionUIHintSet")]
public class ActionUIHintSet : ActionEvent
{
	[SerializeField]
	private StageHintCode hintStage; // 해당 스테이지의 힌트 목록 Enum  0 ~ 맥스 
	[SerializeField]
	private int hintNum; // 힌트 번호
	[SerializeField]
	private bool isTimeReset = false; // 타이머 리셋 체크
	[SerializeField]
	private float nextHintTime = 0f;	// 다음 힌트를 보여줄 대기 시간

	[Header("Debug")]
	[SerializeField]
	private bool isSetCall = false;

	public override void action ()
	{
		// The hint is sent only once per component; repeat calls only continue the chain.
		if(!isSetCall)
		{	// 오브젝트 비활성화 체크
			isSetCall = true;
			// The index adds hintNum to the stage's enum value, e.g. a stage value of 10 with hint
			// 2 gives index 12.
			UISceneManager.instens.setHintNum((int)hintStage + hintNum , isTimeReset , nextHintTime);
		}

		base.action();
	}
}
