/*
 * Holds one serializable row of tip text: an integer number, an explanation string, and a title
 * and contents string for each language prefix from kor through vie. Every property is a plain
 * getter and setter over its private field, with no validation, defaulting or cross-field logic.
 * Fields that are never assigned stay null on a freshly constructed instance. The [Serializable]
 * and [SerializeField] attributes let Unity store the private fields when an instance sits inside
 * another serialized object, while code reads and writes through the properties.
 */
using System;
using UnityEngine;

/// <summary>
/// Needed so Unity serializes instances nested in another serialized object; without it Unity skips
/// fields of this type.
/// </summary>
[Serializable]
public class GimmickData
{
	/// <summary>
	/// Unity matches stored data to these private field names, so renaming any of them loses that
	/// value in existing serialized assets.
	/// </summary>
	[SerializeField]
	private int dialoguenumber;
	[SerializeField]
	private string explanation;
	/// <summary>
	/// Titles and contents come in pairs per language prefix, and nothing selects a language at
	/// runtime, so adding a language means a new field pair plus matching properties.
	/// </summary>
	[SerializeField]
	private string kor_title;
	[SerializeField]
	private string kor_contents;
	[SerializeField]
	private string eng_title;
	[SerializeField]
	private string eng_contents;
	[SerializeField]
	private string chi1_title;
	[SerializeField]
	private string chi1_contents;
	[SerializeField]
	private string chi2_title;
	[SerializeField]
	private string chi2_contents;
	[SerializeField]
	private string jpn_title;
	[SerializeField]
	private string jpn_contents;
	[SerializeField]
	private string fra_title;
	[SerializeField]
	private string fra_contents;
	[SerializeField]
	private string ger_title;
	[SerializeField]
	private string ger_contents;
	[SerializeField]
	private string spa_ar_title;
	[SerializeField]
	private string spa_ar_contents;
	[SerializeField]
	private string por_br_title;
	[SerializeField]
	private string por_br_contents;
	[SerializeField]
	private string tha_title;
	[SerializeField]
	private string tha_contents;
	[SerializeField]
	private string ind_title;
	[SerializeField]
	private string ind_contents;
	[SerializeField]
	private string tur_title;
	[SerializeField]
	private string tur_contents;
	[SerializeField]
	private string vie_title;
	[SerializeField]
	private string vie_contents;

	/// <summary>
	/// 대사 번호(idx)
	/// </summary>
	public int Dialoguenumber
	{
		get
		{
			return this.dialoguenumber;
		}
		// No uniqueness or range check happens here, so any int, including zero or a negative
		// value, is stored and returned unchanged.
		set
		{
			this.dialoguenumber = value;
		}
	}

	/// <summary>
	/// 진행 방식 설명
	/// </summary>
	public string Explanation
	{
		get
		{
			return this.explanation;
		}
		set
		{
			this.explanation = value;
		}
	}
	/// <summary>
	/// 팁 타이틀
	/// </summary>
	public string Kor_title
	{
		get
		{
			return this.kor_title;
		}
		set
		{
			this.kor_title = value;
		}
	}
	/// <summary>
	/// 팁 내용
	/// </summary>
	public string Kor_contents
	{
		get
		{
			return this.kor_contents;
		}
		set
		{
			this.kor_contents = value;
		}
	}

	/// <summary>
	/// From here on each property is an unchecked pass-through, so a null or empty title or
	/// contents string comes back as is and callers must handle it.
	/// </summary>
	public string Eng_title
	{
		get
		{
			return this.eng_title;
		}
		set
		{
			this.eng_title = value;
		}
	}

	public string Eng_contents
	{
		get
		{
			return this.eng_contents;
		}
		set
		{
			this.eng_contents = value;
		}
	}

	public string Chi1_title
	{
		get
		{
			return this.chi1_title;
		}
		set
		{
			this.chi1_title = value;
		}
	}

	public string Chi1_contents
	{
		get
		{
			return this.chi1_contents;
		}
		set
		{
			this.chi1_contents = value;
		}
	}

	public string Chi2_title
	{
		get
		{
			return this.chi2_title;
		}
		set
		{
			this.chi2_title = value;
		}
	}

	public string Chi2_contents
	{
		get
		{
			return this.chi2_contents;
		}
		set
		{
			this.chi2_contents = value;
		}
	}

	public string Jpn_title
	{
		get
		{
			return this.jpn_title;
		}
		set
		{
			this.jpn_title = value;
		}
	}

	public string Jpn_contents
	{
		get
		{
			return this.jpn_contents;
		}
		set
		{
			this.jpn_contents = value;
		}
	}

	public string Fra_title
	{
		get
		{
			return this.fra_title;
		}
		set
		{
			this.fra_title = value;
		}
	}

	public string Fra_contents
	{
		get
		{
			return this.fra_contents;
		}
		set
		{
			this.fra_contents = value;
		}
	}

	public string Ger_title
	{
		get
		{
			return this.ger_title;
		}
		set
		{
			this.ger_title = value;
		}
	}

	public string Ger_contents
	{
		get
		{
			return this.ger_contents;
		}
		set
		{
			this.ger_contents = value;
		}
	}

	public string Spa_ar_title
	{
		get
		{
			return this.spa_ar_title;
		}
		set
		{
			this.spa_ar_title = value;
		}
	}

	public string Spa_ar_contents
	{
		get
		{
			return this.spa_ar_contents;
		}
		set
		{
			this.spa_ar_contents = value;
		}
	}

	public string Por_br_title
	{
		get
		{
			return this.por_br_title;
		}
		set
		{
			this.por_br_title = value;
		}
	}

	public string Por_br_contents
	{
		get
		{
			return this.por_br_contents;
		}
		set
		{
			this.por_br_contents = value;
		}
	}

	public string Tha_title
	{
		get
		{
			return this.tha_title;
		}
		set
		{
			this.tha_title = value;
		}
	}

	public string Tha_contents
	{
		get
		{
			return this.tha_contents;
		}
		set
		{
			this.tha_contents = value;
		}
	}

	public string Ind_title
	{
		get
		{
			return this.ind_title;
		}
		set
		{
			this.ind_title = value;
		}
	}

	public string Ind_contents
	{
		get
		{
			return this.ind_contents;
		}
		set
		{
			this.ind_contents = value;
		}
	}

	public string Tur_title
	{
		get
		{
			return this.tur_title;
		}
		set
		{
			this.tur_title = value;
		}
	}

	public string Tur_contents
	{
		get
		{
			return this.tur_contents;
		}
		set
		{
			this.tur_contents = value;
		}
	}

	public string Vie_title
	{
		get
		{
			return this.vie_title;
		}
		set
		{
			this.vie_title = value;
		}
	}

	public string Vie_contents
	{
		get
		{
			return this.vie_contents;
		}
		set
		{
			this.vie_contents = value;
		}
	}
}
