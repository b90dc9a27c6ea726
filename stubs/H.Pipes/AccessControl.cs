// Replaces the H.Pipes.AccessControl package (not served by any registry), as far as the parts
// call it: setting a server pipe's ACL on Windows.
using System.IO.Pipes;
using System.Runtime.Versioning;
using System.Security.AccessControl;
using System.Security.Principal;

namespace H.Pipes.AccessControl;

public static class PipeServerExtensions
{
    /// <summary>
    /// Lets every authenticated user of the machine read and write the pipe (the owner keeps full
    /// control). Windows only; the callers check the platform first.
    /// </summary>
    [SupportedOSPlatform("windows")]
    public static void AllowUsersReadWrite<T>(this PipeServer<T> server)
    {
        var security = new PipeSecurity();
        security.AddAccessRule(new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null),
            PipeAccessRights.ReadWrite, AccessControlType.Allow));
        security.AddAccessRule(new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.CreatorOwnerSid, null),
            PipeAccessRights.FullControl, AccessControlType.Allow));
        if (WindowsIdentity.GetCurrent().User is { } currentUser)
        {
            security.AddAccessRule(new PipeAccessRule(currentUser, PipeAccessRights.FullControl, AccessControlType.Allow));
        }

        server.PipeSecurity = security;
    }

    /// <summary>Sets the ACL each server stream of the pipe is created with (Windows only).</summary>
    [SupportedOSPlatform("windows")]
    public static void SetPipeSecurity<T>(this PipeServer<T> server, PipeSecurity pipeSecurity)
    {
        server.PipeSecurity = pipeSecurity;
    }
}
