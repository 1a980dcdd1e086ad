using System;
using UnityEngine;

/// <summary>
/// One sheet row: its number, a note, and one text per language. Only the five languages that
/// TextLocalizing reads are kept.
/// </summary>
[Serializable]
public class GameStartUIData
{
    [SerializeField]
    int dialoguenumber;
    [SerializeField]
    string explanation;
    [SerializeField]
    string kor;
    [SerializeField]
    string eng;
    [SerializeField]
    string chi1;
    [SerializeField]
    string chi2;
    [SerializeField]
    string jpn;

    public int Dialoguenumber { get { return dialoguenumber; } 
    set { dialoguenumber = value; } }
    public string Explanation { get { return explanation; } 
    set { explanation = value; } }
    public string Kor { get { return kor; } 
    set { kor = value; } }
    public string Eng { get { return eng; } 
    set { eng = value; } }
    public string Chi1 { get { return chi1; } 
    set { chi1 = value; } }
    public string Chi2 { get { return chi2; } 
    set { chi2 = value; } }
    public string Jpn { get { return jpn; } 
    set { jpn = value; } }
}
