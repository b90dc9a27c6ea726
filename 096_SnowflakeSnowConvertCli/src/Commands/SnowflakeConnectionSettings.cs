using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Cli.Commands;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands;

/// <summary>
/// Concrete base for the Snowflake connection options (<c>--connection</c>, <c>--account</c>,
/// <c>--user</c>, <c>--password</c>). Each command's settings class derives from this and declares
/// which options it uses with <c>[CommandOption(...)]</c>; the Snowflake-aware base classes resolve
/// a connection at runtime.
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class SnowflakeConnectionSettings : CommandSettings, ISnowflakeConnectionSettings
{
    /// <summary>
    /// Profile name (from ~/.snowflake/connections.toml), saved credentials ID, or <c>"new"</c> to prompt.
    /// </summary>
    public virtual string? Connection { get; set; }
}
