/*
 * The first two attack calls each launch one preset rigidbody along the attacker's forward axis;
 * after the second, every collider on this object itself is turned off.
 */
using UnityEngine;

public class S3_CactusTrigger : MonoBehaviour
{
    private int attackCount;

    [SerializeField]
    private Rigidbody[] throwRigidArray;

    public void attackCall(Transform attackTran, float attackForce)
    {
        if (attackCount < 2)
        {
            throwRigidArray[attackCount].isKinematic = false;
            throwRigidArray[attackCount].AddForce(attackTran.forward * attackForce);
            throwRigidArray[attackCount].GetComponent<Collider>().enabled = false;
        }
        // The count keeps rising past 2, but the guard above limits indexing to slots 0 and 1.
        attackCount++;

        if (attackCount >= 2) { 
        Collider[] c=GetComponents<Collider>();
                for (int i = 0; i < c.Length; i++) {
            c[i].enabled = false;
        }
        }

    }
}
