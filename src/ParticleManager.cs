/*
 * Holds a serialized ParticleSystem as a GameObjectParent subclass. Its time overrides,
 * changeRateOverTime and Update do nothing, and Start only logs a message before running the base
 * Start.
 */
using DG.Tweening;
using UnityEngine;

public class ParticleManager:GameObjectParent{
    
    [SerializeField][Tooltip("ReadOnly\n자신의 파티클 시스템")]
    private ParticleSystem particle;

    public void changeRateOverTime(DoTweenSet doTween){
    }

    public override void timeStart()
    {
        
    }

    public override void timeStop()
    {
        
    }
    private void Start()
    {
        Debug.Log("이거 지금 안써요");

        base.Start();
    }

    private void Update() {
        
    }
}
