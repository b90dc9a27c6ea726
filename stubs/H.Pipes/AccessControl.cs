// Replaces the H.Pipes.AccessControl package (not served by any registry), as far as the parts
// call it: setting a server pipe's ACL on Windows.
using System.IO.Pipes;
using System.Runtime.Versioning;

namespace H.Pipes.AccessControl;

public static class PipeServerExtensions
{
    /// <summary>Sets the ACL each server stream of the pipe is created with (Windows only).</summary>
    [SupportedOSPlatform("windows")]
    public static void SetPipeSecurity<T>(this PipeServer<T> server, PipeSecurity pipeSecurity)
    {
        server.PipeSecurity = pipeSecurity;
    }
}
