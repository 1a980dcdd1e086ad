using System;
using UnityEngine;

[Serializable]
public class Archievement : ScriptableObject
{
	public ArchievementData[] dataArray;

	[SerializeField]
	public string SheetName = string.Empty;

	[SerializeField]
	public string WorksheetName = string.Empty;

	/// <summary>
	/// Runs when the asset loads, so readers always get an array, possibly empty.
	/// </summary>
	private void OnEnable()
	{
		if (this.dataArray == null)
		{
			this.dataArray = new ArchievementData[0];
		}
	}
}
