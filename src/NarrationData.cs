using System;
using UnityEngine;

// This is an auto-generated file. DO NOT EDIT


//2024-07-24 오후 4:00:03
[Serializable]
public class NarrationData 
{
    [SerializeField]
    int narrationnumber;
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
    [SerializeField]
    string fra;
    [SerializeField]
    string ger;
    [SerializeField]
    string spa_ar;
    [SerializeField]
    string por_br;
    [SerializeField]
    string tha;
    [SerializeField]
    string ind;
    [SerializeField]
    string tur;
    [SerializeField]
    string vie;

    public NarrationData () {}

    public int Narrationnumber { get { return narrationnumber; } 
    set { narrationnumber = value; } }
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
    public string Fra { get { return fra; } 
    set { fra = value; } }
    public string Ger { get { return ger; } 
    set { ger = value; } }
    public string Spa_ar { get { return spa_ar; } 
    set { spa_ar = value; } }
    public string Por_br { get { return por_br; } 
    set { por_br = value; } }
    public string Tha { get { return tha; } 
    set { tha = value; } }
    public string Ind { get { return ind; } 
    set { ind = value; } }
    public string Tur { get { return tur; } 
    set { tur = value; } }
    public string Vie { get { return vie; } 
    set { vie = value; } }
}
