// Stand-in for UniAndroidPermission (UniAndroidPermission, AndroidPermission): Android run-time
// permissions. Nothing is granted until granted; a request is answered as a test chooses (default: allow).
using System;
using System.Collections.Generic;

public enum AndroidPermission
{
    WRITE_EXTERNAL_STORAGE
}

public static class UniAndroidPermission
{
    /// <summary>How the user answers a permission request (for tests).</summary>
    internal enum Answer
    {
        Allow,
        Deny,
        DenyAndNeverAskAgain
    }

    static readonly HashSet<AndroidPermission> granted = new HashSet<AndroidPermission>();
    static Answer nextAnswer = Answer.Allow;

    static UniAndroidPermission()
    {
        UnityEngine.Host.Resetting += () =>
        {
            granted.Clear();
            nextAnswer = Answer.Allow;
            RequestCount = 0;
        };
    }

    /// <summary>For tests: grants or takes back a permission.</summary>
    internal static void SetPermitted(AndroidPermission permission, bool isGranted)
    {
        if (isGranted)
        {
            granted.Add(permission);
        }
        else
        {
            granted.Remove(permission);
        }
    }

    /// <summary>For tests: how the user answers the next requests.</summary>
    internal static void SetAnswer(Answer answer)
    {
        nextAnswer = answer;
    }

    /// <summary>For tests: how many requests were made.</summary>
    internal static int RequestCount { get; private set; }

    public static bool IsPermitted(AndroidPermission permission)
    {
        return granted.Contains(permission);
    }

    public static void RequestPermission(AndroidPermission permission, Action onAllow = null, Action onDeny = null, Action onDenyAndNeverAskAgain = null)
    {
        RequestCount++;
        if (granted.Contains(permission) || nextAnswer == Answer.Allow)
        {
            granted.Add(permission);
            if (onAllow != null)
            {
                onAllow();
            }
        }
        else if (nextAnswer == Answer.Deny)
        {
            if (onDeny != null)
            {
                onDeny();
            }
        }
        else if (onDenyAndNeverAskAgain != null)
        {
            onDenyAndNeverAskAgain();
        }
    }
}
