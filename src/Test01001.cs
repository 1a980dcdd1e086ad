/*
 * In Awake, subscribes test to the mm delegate and looks up the public instance method testAction
 * by reflection; testAction calls whichever Action it receives.
 */
using System;
using System.Reflection;
using UnityEngine;

public class Test01001 : MonoBehaviour
{
    Action mm;
    

    private void Awake()
    {
        mm += test;
        MethodInfo method = GetType().GetMethod("testAction", BindingFlags.Public | BindingFlags.Instance);
    }

    public void testAction(Action mm)
    {
        mm();
    }

    public void test()
    {
        Debug.Log("Action");
    }

}
