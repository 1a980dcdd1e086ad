using UnityEngine;

/// <summary>
/// Internal enum; Head is ordinal zero, the default for unset fields.
/// </summary>
enum FocusTypeSolid
{
        Head,  //머리
        LeftH,  //왼팔 
        RightH,  //오른팔
        LeftF, //왼발
        RightF //오른발
}
enum FadeType
{ 
    fadeIn,fadeOut,none
}
