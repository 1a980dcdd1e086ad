/*
 * Stores one serializable dialogue row: an integer number, an explanation, an unprefixed speaker
 * string, and a line string plus a matching speaker string for each language prefix from kor
 * through vie. All properties are plain pass-throughs to private [SerializeField] fields with no
 * validation, so whatever a setter receives, including null, is what the getter returns. Instances
 * sit in the dataArray of InGameDialogue, and Unity serializes them there together with these
 * private fields.
 */
using System;
using UnityEngine;

// Serializable标记，表示这个类可以被序列化
[Serializable]
public class InGameDialogueData
{
	/// <summary>
	/// Unity ties stored values to these exact field names, so renaming one leaves existing
	/// dialogue assets without that value.
	/// </summary>
	[SerializeField]
	private int dialoguenumber;
	[SerializeField]
	private string explanation;
	/// <summary>
	/// Separate from the per-language speaker strings below; nothing in this class derives one from
	/// the other or keeps them consistent.
	/// </summary>
	[SerializeField]
	private string speaker;
	/// <summary>
	/// Each language prefix uses two adjacent fields, the line and its speaker, so a new language
	/// needs both fields and both properties.
	/// </summary>
	[SerializeField]
	private string kor;
	[SerializeField]
	private string kor_speaker;
	[SerializeField]
	private string eng;
	[SerializeField]
	private string eng_speaker;
	[SerializeField]
	private string chi1;
	[SerializeField]
	private string chi1_speaker;
	[SerializeField]
	private string chi2;
	[SerializeField]
	private string chi2_speaker;
	[SerializeField]
	private string jpn;
	[SerializeField]
	private string jpn_speaker;
	[SerializeField]
	private string fra;
	[SerializeField]
	private string fra_speaker;
	[SerializeField]
	private string ger;
	[SerializeField]
	private string ger_speaker;
	[SerializeField]
	private string spa_ar;
	[SerializeField]
	private string spa_ar_speaker;
	[SerializeField]
	private string por_br;
	[SerializeField]
	private string por_br_speaker;
	[SerializeField]
	private string tha;
	[SerializeField]
	private string tha_speaker;
	[SerializeField]
	private string ind;
	[SerializeField]
	private string ind_speaker;
	[SerializeField]
	private string tur;
	[SerializeField]
	private string tur_speaker;
	[SerializeField]
	private string vie;
	[SerializeField]
	private string vie_speaker;

	/// <summary>
	/// Stored as given with no duplicate or range check, so two rows may carry the same number.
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

	/// <summary>
	/// Returns only the unprefixed speaker field; reading a localized speaker name takes the
	/// matching prefixed property instead.
	/// </summary>
	public string Speaker
	{
		get
		{
			return this.speaker;
		}
		set
		{
			this.speaker = value;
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

	/// <summary>
	/// Paired with Kor, but the two setters are independent, so updating a line without its speaker
	/// leaves the pair mismatched.
	/// </summary>
	public string Kor_speaker
	{
		get
		{
			return this.kor_speaker;
		}
		set
		{
			this.kor_speaker = value;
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

	public string Eng_speaker
	{
		get
		{
			return this.eng_speaker;
		}
		set
		{
			this.eng_speaker = value;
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

	public string Chi1_speaker
	{
		get
		{
			return this.chi1_speaker;
		}
		set
		{
			this.chi1_speaker = value;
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

	public string Chi2_speaker
	{
		get
		{
			return this.chi2_speaker;
		}
		set
		{
			this.chi2_speaker = value;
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

	public string Jpn_speaker
	{
		get
		{
			return this.jpn_speaker;
		}
		set
		{
			this.jpn_speaker = value;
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

	public string Fra_speaker
	{
		get
		{
			return this.fra_speaker;
		}
		set
		{
			this.fra_speaker = value;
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

	public string Ger_speaker
	{
		get
		{
			return this.ger_speaker;
		}
		set
		{
			this.ger_speaker = value;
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

	public string Spa_ar_speaker
	{
		get
		{
			return this.spa_ar_speaker;
		}
		set
		{
			this.spa_ar_speaker = value;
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

	public string Por_br_speaker
	{
		get
		{
			return this.por_br_speaker;
		}
		set
		{
			this.por_br_speaker = value;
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

	public string Tha_speaker
	{
		get
		{
			return this.tha_speaker;
		}
		set
		{
			this.tha_speaker = value;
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

	public string Ind_speaker
	{
		get
		{
			return this.ind_speaker;
		}
		set
		{
			this.ind_speaker = value;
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

	public string Tur_speaker
	{
		get
		{
			return this.tur_speaker;
		}
		set
		{
			this.tur_speaker = value;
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

	/// <summary>
	/// Last language pair; like the others it stays null on a new instance until something sets it.
	/// </summary>
	public string Vie_speaker
	{
		get
		{
			return this.vie_speaker;
		}
		set
		{
			this.vie_speaker = value;
		}
	}
}
