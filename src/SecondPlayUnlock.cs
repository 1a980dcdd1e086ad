/*
 * On each enable, resets this object's rotation and runs a coroutine that waits WaitSeconds, turns
 * the object 90 degrees about x in RotateSpeed steps, waits, turns another 90 degrees and waits
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SecondPlayUnlock : MonoBehaviour
{
    public float RotateSpeed;
    public float WaitSeconds;

    private void OnEnable()
    {
        this.transform.localRotation = new Quaternion(0, 0, 0, 0);
        StartCoroutine("RotateCube");
    }

    private IEnumerator RotateCube()
    {
        yield return new WaitForSeconds(WaitSeconds);

        // Steps run while i < 90/RotateSpeed: a RotateSpeed of 5 gives 18 steps 0.02 s apart,
        // which is 90 degrees in 0.36 s.
        for (int i = 0; i < (90/RotateSpeed); i++)
        {
            this.transform.Rotate(new Vector3(RotateSpeed, 0, 0));
            yield return new WaitForSeconds(0.02f);
        }

        yield return new WaitForSeconds(WaitSeconds);

        for (int i = 0; i < (90 / RotateSpeed); i++)
        {
            this.transform.Rotate(new Vector3(RotateSpeed, 0, 0));
            yield return new WaitForSeconds(0.02f);
        }

        yield return new WaitForSeconds(WaitSeconds);


    }
}
