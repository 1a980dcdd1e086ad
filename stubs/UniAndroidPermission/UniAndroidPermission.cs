// Stand-in for UniAndroidPermission (UniAndroidPermission, AndroidPermission): Android run-time
// permissions. Nothing is granted until requested; a request is allowed.
using System;
using System.Collections.Generic;

public enum AndroidPermission
{
    WRITE_EXTERNAL_STORAGE
}

public static class UniAndroidPermission
{
    static readonly HashSet<AndroidPermission> granted = new HashSet<AndroidPermission>();

    static UniAndroidPermission()
    {
        UnityEngine.Host.Resetting += granted.Clear;
    }

    public static bool IsPermitted(AndroidPermission permission)
    {
        return granted.Contains(permission);
    }

    public static void RequestPermission(AndroidPermission permission, Action onAllow = null, Action onDeny = null, Action onDenyAndNeverAskAgain = null)
    {
        granted.Add(permission);
        if (onAllow != null)
        {
            onAllow();
        }
    }
}
