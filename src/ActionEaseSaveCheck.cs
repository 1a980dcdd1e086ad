/*
 * Compares a bool saved through ES2 under parentTag + tag with checkBool, continuing the chain on
 * a match and running falseAction otherwise.
 */
using UnityEngine;

[AddComponentMenu("ActionSolid/Check/ActionEaseSaveCheck")]
public class ActionEaseSaveCheck : ActionEvent {

	[SerializeField]
	string tag;
	
	[SerializeField]
	bool checkBool;

	[SerializeField]
	bool changeValue;

	[SerializeField]
	[Space(10)]
    ActionEvent falseAction;

	[SerializeField]
	string parentTag = "saveData?tag=";

	public override void action()
	{
        // A missing key is seeded with the opposite of checkBool, so the first check fails.
        if(ES2.Exists(parentTag + tag) == false)
        {
            ES2.Save(!checkBool, parentTag + tag);            
        }

		bool dataValue = ES2.Load<bool>(parentTag + tag);

		if(dataValue == checkBool )
		{
			base.action();
		}
		else
		{
			if(falseAction != null)
				falseAction.action();
		}

        // With changeValue, checkBool is stored after the check. For checkBool true, the first
        // call saves false, fails, then saves true, and the second call passes.
        if(changeValue)
        ES2.Save(checkBool, parentTag + tag);
	}
}
