using System.Runtime.InteropServices;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

/// <summary>
/// Minimum glibc the bundled CPython runtime (CSnakes.Runtime's <c>libpython-linux</c> package)
/// accepts. This guard runs <i>before</i> <c>runtime.Start()</c>, so a too-old host gets an
/// actionable message instead of an opaque failure.
/// </summary>
public static class GlibcRequirement
{
    /// <summary>
    /// Oldest glibc whose ABI the bundled interpreter is compatible with.
    /// </summary>
    public static readonly Version Minimum = new(2, 28);

    /// <summary>
    /// The library is resolved on the first call; on hosts without it the call throws, and
    /// DetectVersion catches that.
    /// </summary>
    [DllImport("libc.so.6", EntryPoint = "gnu_get_libc_version")]
    private static extern nint GnuGetLibcVersion();

    /// <summary>
    /// The host's glibc version string, or <c>null</c> when there is no glibc to detect — not
    /// Linux, or the symbol is missing (musl, Android bionic…) — in which case the guard stays
    /// quiet rather than blocking hosts this check cannot measure.
    /// </summary>
    public static string? DetectVersion()
    {
        return DetectVersion(RuntimeInformation.IsOSPlatform(OSPlatform.Linux), GnuGetLibcVersion);
    }

    internal static string? DetectVersion(bool isLinux, Func<nint> gnuGetLibcVersion)
    {
        if (!isLinux)
        {
            return null;
        }

        try
        {
            // The returned pointer is read as UTF-8 and not freed; the string is only borrowed
            // from the C library.
            return Marshal.PtrToStringUTF8(gnuGetLibcVersion());
        }
        catch (Exception ex) when (ex is DllNotFoundException or EntryPointNotFoundException)
        {
            return null;
        }
    }

    /// <summary>
    /// Verifies a detected glibc version against <see cref="Minimum"/>. An absent or
    /// unparseable version passes — only a version that parses to less than the floor fails.
    /// </summary>
    public static Result Check(string? detectedVersion)
    {
        // Undetectable or unparseable versions pass, so the check can only block a host it has
        // measured.
        if (!TryParse(detectedVersion, out var actual, out var reported) || actual >= Minimum)
        {
            return Result.Success();
        }

        return Result.Failure(
            "INT0008",
            ("required", Minimum.ToString(2)),
            ("detected", reported));
    }

    private static bool TryParse(string? value, out Version version, out string reported)
    {
        version = null!;
        reported = value?.Trim() ?? string.Empty;
        if (reported.Length == 0) return false;

        // e.g. "2.31": major.minor. The floor has minor precision only — a patch component adds
        // nothing to the comparison and must not reject e.g. "2.28.1".
        var parts = reported.Split('.');
        // "2" alone or "2.x" fails to parse and therefore passes the check, rather than being
        // rejected.
        if (parts.Length < 2 || !int.TryParse(parts[0], out var major) || !int.TryParse(parts[1], out var minor))
        {
            return false;
        }

        version = new Version(major, minor);
        return true;
    }
}
