/*
 * Stores one serializable UI text row: an integer number, an explanation, and one string per
 * language prefix from kor through vie, with no speaker or title fields. The properties pass
 * values straight to private [SerializeField] fields without checks, so null or empty text goes
 * through unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class InGameUIData
{
	/// <summary>
	/// Renaming these private fields breaks the link Unity keeps between serialized asset data and
	/// the field.
	/// </summary>
	[SerializeField]
	private int dialoguenumber;
	[SerializeField]
	private string explanation;
	/// <summary>
	/// One field per language prefix, and no code picks a language by key, so adding a language
	/// needs both a field and a property.
	/// </summary>
	[SerializeField]
	private string kor;
	[SerializeField]
	private string eng;
	[SerializeField]
	private string chi1;
	[SerializeField]
	private string chi2;
	[SerializeField]
	private string jpn;
	[SerializeField]
	private string fra;
	[SerializeField]
	private string ger;
	[SerializeField]
	private string spa_ar;
	[SerializeField]
	private string por_br;
	[SerializeField]
	private string tha;
	[SerializeField]
	private string ind;
	[SerializeField]
	private string tur;
	[SerializeField]
	private string vie;

	/// <summary>
	/// Any int is accepted, with no uniqueness check across rows.
	/// </summary>
	public int Dialoguenumber
	{
		get
		{
			return this.dialoguenumber;
		}
		set
		{
			this.dialoguenumber = value;
		}
	}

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

	public string Kor
	{
		get
		{
			return this.kor;
		}
		set
		{
			this.kor = value;
		}
	}

	public string Eng
	{
		get
		{
			return this.eng;
		}
		set
		{
			this.eng = value;
		}
	}

	public string Chi1
	{
		get
		{
			return this.chi1;
		}
		set
		{
			this.chi1 = value;
		}
	}

	public string Chi2
	{
		get
		{
			return this.chi2;
		}
		set
		{
			this.chi2 = value;
		}
	}

	public string Jpn
	{
		get
		{
			return this.jpn;
		}
		set
		{
			this.jpn = value;
		}
	}

	public string Fra
	{
		get
		{
			return this.fra;
		}
		set
		{
			this.fra = value;
		}
	}

	public string Ger
	{
		get
		{
			return this.ger;
		}
		set
		{
			this.ger = value;
		}
	}

	public string Spa_ar
	{
		get
		{
			return this.spa_ar;
		}
		set
		{
			this.spa_ar = value;
		}
	}

	public string Por_br
	{
		get
		{
			return this.por_br;
		}
		set
		{
			this.por_br = value;
		}
	}

	public string Tha
	{
		get
		{
			return this.tha;
		}
		set
		{
			this.tha = value;
		}
	}

	public string Ind
	{
		get
		{
			return this.ind;
		}
		set
		{
			this.ind = value;
		}
	}

	public string Tur
	{
		get
		{
			return this.tur;
		}
		set
		{
			this.tur = value;
		}
	}

	public string Vie
	{
		get
		{
			return this.vie;
		}
		set
		{
			this.vie = value;
		}
	}
}
