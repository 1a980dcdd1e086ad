using System;

/// <summary>
/// One row of a TextBase. A Key of -1 ends one turn of dialogue; each language holds the lines
/// shown together, joined with line breaks by the reader.
/// </summary>
[Serializable]
public class TextBaseData
{
	public int Key;
	public string[] KOR;
	public string[] USA;
	public string[] CHN;
}
