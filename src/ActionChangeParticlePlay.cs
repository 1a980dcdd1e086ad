/*
 * Plays the particle system while isUseCheck is false and stops it otherwise, then calls
 * base.action.
 */
using UnityEngine;

/// <summary>
/// 파티클 재생
/// </summary>

public class ActionChangeParticlePlay : ActionEvent
{
    [SerializeField]
    ParticleSystem particle;

    public override void action()
    {
        if(!isUseCheck)
        {
            particle.Play();
        }
        else
        {
            particle.Stop();
        }
        base.action();
    }
}
