using System;
using UnityEngine;

/// <summary>
/// Older text sheet read by ScriptReaderManagerPrevious, row by row in order.
/// </summary>
[Serializable]
public class TextBase : ScriptableObject
{
	public TextBaseData[] dataArray;

	/// <summary>
	/// Runs when the asset loads, so readers always get an array, possibly empty.
	/// </summary>
	private void OnEnable()
	{
		if (this.dataArray == null)
		{
			this.dataArray = new TextBaseData[0];
		}
	}
}
