using Snowflake.SnowConvert.Cli.Infrastructure.Platform;

namespace Snowflake.SnowConvert.Cli.Services.Drivers;

/// <summary>
/// Recognizes the ODBC Driver for SQL Server failing to load OpenSSL and names a fix per host operating system.
/// </summary>
/// <remarks>
/// The driver links only against OpenSSL 1.0, 1.1 and 3.0. The fix depends on the host operating system, detected
/// through <see cref="IPlatformUtils"/>: Linux takes a distribution package, macOS from Homebrew must resolve to
/// OpenSSL 3.0, and Windows needs the driver reinstalled. The hint is appended to the message rather than replacing it.
/// </remarks>
public static class OdbcOpenSslLoadFailure
{
    /// <summary>The message the driver emits when it cannot load OpenSSL.</summary>
    public const string DriverMessage = "OpenSSL library could not be loaded";

    /// <summary>
    /// Names the fix for the host's operating system.
    /// </summary>
    public static string Suggestion(IPlatformUtils platform)
    {
        // Resolves the host first, then uses the same per-OS text as the testable overload.
        return Suggestion(HostOs(platform));
    }

    /// <summary>Names the fix for the given operating system; exposed so the mapping can be tested without a live host.</summary>
    public static string Suggestion(OdbcHostOs os)
    {
        // Any OS other than Linux or Windows gets the macOS text; HostOs only ever yields these
        // three.
        return os switch
        {
            OdbcHostOs.Linux =>
                "The ODBC Driver for SQL Server (17 or 18) could not load OpenSSL: it loads only OpenSSL 1.0, 1.1 or 3.0. " +
                "Install OpenSSL 3.0 from the Linux distribution's packages (libssl3 on Debian or Ubuntu, openssl-libs on RHEL or Fedora), then re-run.",
            OdbcHostOs.Windows =>
                "The ODBC Driver for SQL Server (17 or 18) could not load OpenSSL: it loads only OpenSSL 1.0, 1.1 or 3.0. " +
                "On Windows the driver normally uses the system's own TLS. Reinstall the ODBC Driver for SQL Server from Microsoft, then re-run.",
            _ =>
                "The ODBC Driver for SQL Server (17 or 18) could not load OpenSSL: it loads only OpenSSL 1.0, 1.1 or 3.0. " +
                "On macOS the driver looks only in Homebrew's openssl alias, which Homebrew may have moved to " +
                "OpenSSL 4; check with: readlink \"$(brew --prefix)/opt/openssl\". " +
                "Tested, no sudo: run the failing Python with DYLD_LIBRARY_PATH=\"$(brew --prefix openssl@3)/lib\" " +
                "(brew install openssl@3 if it is missing); DYLD_FALLBACK_LIBRARY_PATH does not work. macOS strips " +
                "DYLD_* variables from signed apps, so this may not reach the processes scai starts. Lasting fix, " +
                "likely but unverified, no sudo: note readlink's output to undo it, then run ln -sfn " +
                "\"$(brew --prefix openssl@3)\" \"$(brew --prefix)/opt/openssl\"; a brew upgrade may undo it. Linking " +
                "OpenSSL into /usr/local/lib does not help: the driver does not look there. Then re-run.",
        };
    }

    /// <summary>
    /// Appends the fix for this operating system to a message that matches; anything else returns unchanged.
    /// </summary>
    public static string WithHint(string message, IPlatformUtils platform)
    {
        return WithHint(message, HostOs(platform));
    }

    /// <summary>Appends the fix for the given operating system, or returns the message unchanged.</summary>
    public static string WithHint(string message, OdbcHostOs os)
    {
        return Matches(message)
            ? message.TrimEnd() + " " + Suggestion(os)
            : message;
    }

    /// <summary>True when the message contains the driver's OpenSSL load failure text.</summary>
    public static bool Matches(string? message)
    {
        // Case-insensitive substring match, so the text may appear anywhere in a longer driver
        // error.
        return message is not null &&
               message.Contains(DriverMessage, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>The host the fix is written for, as detected by the platform utilities in use.</summary>
    public static OdbcHostOs HostOs(IPlatformUtils platform)
    {
        // macOS is checked first; anything neither macOS nor Windows is treated as Linux.
        if (platform.IsMacOS())
            return OdbcHostOs.MacOs;
        return platform.IsWindows() ? OdbcHostOs.Windows : OdbcHostOs.Linux;
    }
}
