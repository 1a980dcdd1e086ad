/*
 * Sets its own enabled flag to true during Awake, which Unity runs even if the component starts
 * disabled.
 */
using UnityEngine;

public class TestRunEnable : MonoBehaviour
{
    void Awake()
    {
        enabled = true; ;
    }

}
