/*
 * One trap piece driven by its Animator's TrapOn flag: onTrap records its TrapChildren group and
 * raises the flag, and offTrap lowers it. The start and end methods report this piece to the
 * parent TrapParent, which uses those reports to sequence the groups.
 */
using UnityEngine;

public class TrapChild : GameObjectParent
{
    [SerializeField]
    [Tooltip("트랩장치의 판정 및 관리 부모")]
    TrapParent parentTrap;

    public TrapChildren trapNum;

    Animator animator;

    private void Awake()
    {
        // Replaces the inspector value with the nearest TrapParent above this object.
        parentTrap = GetComponentInParent<TrapParent>();
        animator = GetComponent<Animator>();
    }


    public void offTrap()
    {
        animator.SetBool("TrapOn", false);
    }
    public void offTrapStart()
    {
        parentTrap.trapChildOffStart(this);
    }
    public void offTrapEnd()
    {
        parentTrap.trapChildOffEnd(this);
    }


    public void onTrap(TrapChildren trapNum)
    {
        this.trapNum = trapNum;
        animator.SetBool("TrapOn", true);
    }
    public void onTrapStart()
    {
        parentTrap.trapChildOnStart(this);
    }
    public void onTrapEnd()
    {
        parentTrap.trapChildOnEnd(this);
    }

    private void Update()
    {
        
    }

    public void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.tag);
        // Both the player and movable gimmicks are passed to the parent as TrapCatch.
        if (other.tag == "PLAYER")
        {
            parentTrap.catchObj(other.GetComponent<TrapCatch>());
        }else if(other.tag == "MOVEGIMMICK")
        {
            Debug.Log("기믹이 들어왔어 태우자!");
            parentTrap.catchObj(other.GetComponent<TrapCatch>());
        }
    }
}
