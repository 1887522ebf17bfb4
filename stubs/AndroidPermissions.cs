// Stand-in for the Android runtime permissions plugin (AndroidPermissionsManager,
// AndroidPermissionCallback): a request is granted at once and answered through the callback.
using System;
using System.Collections.Generic;

public sealed class AndroidPermissionCallback
{
    internal readonly Action<string> granted, denied, deniedAndDontAskAgain;

    public AndroidPermissionCallback(Action<string> onGranted, Action<string> onDenied, Action<string> onDeniedAndDontAskAgain)
    {
        granted = onGranted;
        denied = onDenied;
        deniedAndDontAskAgain = onDeniedAndDontAskAgain;
    }
}

public static class AndroidPermissionsManager
{
    static readonly HashSet<string> grantedPermissions = new HashSet<string>();

    public static bool IsPermissionGranted(string permission) { return grantedPermissions.Contains(permission); }

    public static void RequestPermission(string permission, AndroidPermissionCallback callback)
    {
        grantedPermissions.Add(permission);
        callback.granted(permission);
    }
}
