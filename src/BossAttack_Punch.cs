/*
 * A trigger volume under an AI_Boss that sorts colliders by tag while no attack is flagged;
 * resetAttack clears the attack state only when an object hit has been recorded.
 */
using UnityEngine;

//해당 위치의 타겟이 걸리면 실행되는 판정
public class BossAttack_Punch : MonoBehaviour
{
    [SerializeField]
    [Tooltip("공격중인지 확인")]
    private bool isAttack;

    [SerializeField]
    private AnimationManager modelAni;


    [SerializeField]
    private bool isDebug;

    private AI_Boss aiBoss;
    private bool isObj;
    public void Start()
    {
        aiBoss = GetComponentInParent<AI_Boss>();
    }

    private void OnTriggerEnter(Collider other)
    {
        // While isAttack is set, every contact is ignored.
        if (isAttack)
            return;


        switch (other.tag)
        {
            case "PLAYER":
                break;
            case "BREAK_OBJECT":
                if (isAttack)
                    isObj = true;
                break;
            default:
                Debug.Log("해당사항 없음");
                break;
        }
    }

    public void resetAttack()
    {
        Debug.Log("공격 리셋");
        // With no recorded object hit, isAttack is left unchanged.
        if (isObj)
        {
            isAttack = false;
            isObj = false;
        }
    }
}
