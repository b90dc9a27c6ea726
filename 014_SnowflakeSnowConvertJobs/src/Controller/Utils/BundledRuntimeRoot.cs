using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Snowflake.SnowConvert.Jobs.Controller.Utils;

/// <summary>
/// Roots the bundled .NET host at the orchestrator folder (which holds a runtime-only
/// .NET 10 install in a "host" subfolder) when spawning a scat worker that has no SDK
/// installed, so the hostfxr/hostpolicy probe resolves in the common path instead of
/// depending on a potentially broken machine-wide DOTNET_ROOT.
/// </summary>
public static class BundledRuntimeRoot
{
    /// <summary>Generic root override consulted by hostfxr/hostpolicy.</summary>
    public const string DotnetRootKey = "DOTNET_ROOT";

    /// <summary>Per-architecture root override prefix used by the host (e.g. DOTNET_ROOT_ARM64).</summary>
    public const string DotnetRootKeyPrefix = "DOTNET_ROOT_";

    /// <summary>
    /// Injects the bundled root override into the worker's environment. Only applied when the
    /// orchestrator folder actually contains the bundled host, so a full SDK install / framework
    /// build (where the orchestrator lives under the SDK "sdk" folder) is left untouched.
    /// </summary>
    /// <param name="startInfo">Process start info of the worker about to be launched.</param>
    /// <param name="orchestratorDir">Directory containing the worker host (dotnet[.exe]).</param>
    public static void Inject(ProcessStartInfo startInfo, string orchestratorDir)
    {
        // The presence of host/fxr marks a bundled runtime; without it, the worker inherits the
        // environment unchanged.
        if (!Directory.Exists(Path.Combine(orchestratorDir, "host", "fxr")))
            return;

        // Trailing separators are trimmed so that both keys hold the same normalized root.
        var root = orchestratorDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        startInfo.Environment[DotnetRootKey] = root;
        // For example, an Arm64 process also sets DOTNET_ROOT_ARM64. A per-architecture variable
        // takes precedence over DOTNET_ROOT, so both are set in case the machine already defines
        // one.
        var archKey = RuntimeInformation.ProcessArchitecture.ToString().ToUpperInvariant();
        startInfo.Environment[DotnetRootKeyPrefix + archKey] = root;
    }
}
