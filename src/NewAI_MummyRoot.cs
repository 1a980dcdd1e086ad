/*
 * Needs a NavAgent component. It leaves every NewAI_RootMotion state hook and init empty, so each
 * Update only calls the inherited moving.
 */
using UnityEngine;
using UnityEngine.AI;
using SolidLibray;

[RequireComponent(typeof(NavAgent))]
public class NewAI_MummyRoot : NewAI_RootMotion
{
    public override void changeState(string nextStateStr)
    {
    }

    public override void init()
    {
        
    }

    protected override void chaseInit()
    {
    }

    protected override void stateCalc()
    {
    }

    protected override void stateCheke()
    {
    }

    void Update()
    {
        moving();
    }
}
