/*
 * Sets each listed rotater to its angle index when fired, skipping entries with no rotater, then
 * continues the chain.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/Set/SetAniRotateAngle")]
public class ActionSetAniRotateAngle : ActionEvent
{
	[SerializeField]
	private List<aniRotateSet> list = new List<aniRotateSet>();

    public override void action ()
    {
		for(int i=0; i<list.Count;i++)
		{
			if(list[i].rotater != null)
				list[i].rotater.changeAngle(list[i].angleNum);
		}
	    base.action ();
    }

	[System.Serializable]
	public class aniRotateSet
	{
		public ActionInputAniRotate rotater;
		/// <summary>
		/// Index passed unchanged to the rotater's changeAngle.
		/// </summary>
		public int angleNum;
	}
}
