using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Drivers;

/// <summary>
/// Classification of the host operating system relevant to ODBC driver resolution.
/// Unknown/other OSes are never produced by <see cref="SourceDriverResolver"/>.
/// </summary>
public enum OdbcHostOs
{
    /// <summary>
    /// Only these three values exist; the resolver never returns an unknown OS.
    /// </summary>
    MacOs,
    Linux,
    Windows
}

/// <summary>
/// Resolves the effective ODBC driver name for a source database connection:
/// the explicit --driver CLI flag wins, then the host-OS default for the dialect,
/// then Failure when an OS-specific dialect needs one. Non-ODBC dialects (no
/// OS split) fall back to its driver or resolve to null. Always synchronous.
/// </summary>
public interface ISourceDriverResolver
{
    /// <summary>
    /// Resolves the driver for the given dialect and explicit CLI flag.
    /// Returns Success(cliDriverPath) when non-null and non-whitespace.
    /// Returns Success(default os driver name) when no flag and dialect is Teradata or Netezza.
    /// Returns Success(null) when no flag and dialect is a non-ODBC dialect with no OS-specific driver.
    /// Returns Failure when no flag and an OS-specific dialect has no default on the current host OS.
    /// </summary>
    Result<string?> Resolve(DbType dbType, string? cliDriverPath);
}
