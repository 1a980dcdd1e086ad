/*
 * Starts the dialogue described by scriptData. Before that, it fills an Aiden slot that is present
 * but empty in the character list with the player's transform.
 */
using UnityEngine;
using DG.Tweening;

[AddComponentMenu("ActionSolid/UI/ActionUIDialogueCall")]
public class ActionUIDialogueCall : ActionEvent
{
	[SerializeField]
	ScriptData scriptData;

	public override void action ()
	{

		if(scriptData.charList.ContainsKey(characterKind.Aiden) && scriptData.charList[characterKind.Aiden] == null)
		{	// 그동안 플레이어를 끼워넣을곳이 없어서 인스펙트에서 참조를 안했으나 여기서 찾겠음
			scriptData.charList[characterKind.Aiden] = GameManager.instens.getPlayerTran();
		}
		
		UISceneManager.instens.setDialogueNum(scriptData);

		base.action();
	}
}

/// <summary>
/// Passed whole to UISceneManager.setDialogueNum; its Aiden entry in charList may be filled at
/// runtime.
/// </summary>
[System.Serializable]
public class ScriptData
{
	public int callNum;
	public ActionEvent callBackStart;	
	public ActionEvent callBackEnd;

	public CharacterKindObjectDictionary charList = new CharacterKindObjectDictionary();
}
