/*
 * Moves this object by a scaled, optionally inverted copy of each step passed to playerMoveCheck,
 * within per-axis bounds. When isStartMove is set, Start registers it with GameManager.instens via
 * setMoveCheck after 0.1 s, and offBackGoundMove unregisters it. realMoveRange keeps the running
 * offset from one call to the next.
 */
using UnityEngine;

public class BackGroundMove : MonoBehaviour,BackGroundMoveInterface
{
    #region Set in Inspector

    public bool reverse;

    [SerializeField] bool isStartMove;
    [SerializeField] XYZ moveDirRock;
    [SerializeField] XYZ moveDirRevers;

    [SerializeField] Vector3 plusMoveRange;
    [SerializeField] Vector3 minusMoveRange;
    [SerializeField] Vector3 realMoveRange;

    [SerializeField] bool isLife;

    #endregion

    #region Set at Private

    [SerializeField] Transform _Tran;
    float reverseMag = 1f;
    [SerializeField] float slowMag = 1f;

    #endregion


    #region Override Method

    void Start()
    {
        _Tran = GetComponent<Transform>();
        if(isStartMove)
        {
            Invoke("onBackGroundMove",0.1f);
        }
        
    }


    /// <summary>
    /// Divides the step by slowMag, applies the sign from reverse, then flips each axis set in
    /// moveDirRevers; e.g. step (2,0,0) with slowMag 2 and reverse false gives (-1,0,0), or (1,0,0)
    /// when moveDirRevers.x is set.
    /// </summary>
    public void playerMoveCheck(Vector3 moveRange)
    {
        if(reverse)
        {
            reverseMag = 1f;
        }
        else
        {
            reverseMag = -1f;
        }


        Vector3 newMoveRagne = moveRange / slowMag * reverseMag;

        if(moveDirRevers.x)
        {
            newMoveRagne.x = newMoveRagne.x * -1f;

        }
        if(moveDirRevers.y)
        {
            newMoveRagne.y = newMoveRagne.y * -1f;
        }
        if(moveDirRevers.z)
        {
            newMoveRagne.z = newMoveRagne.z * -1f;
        }

        // The total is updated before the bounds test, so it also counts a step that is then
        // zeroed below; an axis moves only while it is unlocked and its total stays within
        // minusMoveRange to plusMoveRange.
        realMoveRange = realMoveRange + newMoveRagne;



        if(moveDirRock.x == true || realMoveRange.x > plusMoveRange.x || realMoveRange.x < minusMoveRange.x)
        {
            newMoveRagne.x = 0f;
        }

        if(moveDirRock.y == true || realMoveRange.y > plusMoveRange.y || realMoveRange.y < minusMoveRange.y)
        {
            newMoveRagne.y = 0f;
        }

        if(moveDirRock.z == true || realMoveRange.z > plusMoveRange.z || realMoveRange.z < minusMoveRange.z)
        {
            newMoveRagne.z = 0f;
        }

        _Tran.Translate(newMoveRagne);

        

    }

    void onBackGroundMove()
    {
        isLife = true;
        GameManager.instens.setMoveCheck(this);
    }

    void offBackGoundMove()
    {
        isLife = false;
        GameManager.instens.removeMoveCheck(this);
    }

    #endregion

}
