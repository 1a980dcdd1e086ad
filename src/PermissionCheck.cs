/*
 * A component whose Update and permission request and response methods all have empty bodies.
 */
using UnityEngine;

public class PermissionCheck : MonoBehaviour
{
   
    void Update()
    {
    }

    public void RequestPermission()
    {
    }

    void OnAllow()
    {
    }

    void OnDeny()
    {
    }

    void OnDenyAndNeverAskAgain()
    {
    }

}
