/*
 * Variant of InGame_Fade whose fade-in stops images at half opacity.
 */
using UnityEngine;
using UnityEngine.UI;


public class InGame_Fade_GameStart : InGame_Fade
{
    void OnEnable()
    {
        this.fadeAlpha = 0.5f;

        base.OnEnable();
    }
}
