/*
 * Shakes a group of blocks after the player enters the trigger. Awake records each child
 * transform's starting local position, and the checkPlayer coroutine sets each block, every frame,
 * to that position plus a random X and Z offset within ±maxRange.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrapBlock : GameObjectParent
{
    PlayerCtrl playerCtrl;
    bool isCollapse;




    [SerializeField]
    [Tooltip("붕괴시킬 블럭 모음")]
    Transform[] blocks;
    Vector3[] blocksPos;

    [SerializeField]
    [Tooltip("붕괴 움직임 수치")]
    float maxRange;




    private void Awake()
    {
        // The result includes this object's own transform, so it moves too.
        blocks = GetComponentsInChildren<Transform>();
        blocksPos = new Vector3[blocks.Length];
        for(int i = 0; i < blocks.Length; i++)
        {
            blocksPos[i] = blocks[i].localPosition;
        }
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "PLAYER")
        {
            isCollapse = true;
            playerCtrl = other.GetComponent<PlayerCtrl>();
            StartCoroutine(checkPlayer());
            Debug.Log("플레이어가 들어왔습니다 붕괴 시작");
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "PLAYER")
        {
            playerCtrl = null;
            Debug.Log("플레이어가 나가버렸네 데헷");
        }
    }

    IEnumerator checkPlayer()
    {
        Vector3 pos=Vector3.zero;
        while (isCollapse)
        {
            for(int i = 0; i < blocks.Length; i++)
            {
                pos = blocksPos[i];
                // Offsets are applied to the stored base position, so they do not accumulate from
                // frame to frame.
                pos.x += Random.Range(-maxRange, maxRange);
                pos.z += Random.Range(-maxRange, maxRange);
                blocks[i].localPosition = pos;
            }
            yield return new WaitForEndOfFrame();
        }

        if(playerCtrl!=null)
        {
            Debug.Log("추락사로 인해 게임 오버");

        }
    }


}
