using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// Base shared by every <c>scai data</c> command action. The Warehouse / Role override
/// properties sit here once instead of being re-declared on every action's Settings
/// (they were otherwise reported by CPD as duplicated in every action file).
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class DataSnowflakeOverrideSettings : SnowflakeConnectionSettings, ISnowflakeCredentialOverrideSettings
{
  /// <summary>
  /// Null means no override, and the connection's own warehouse is used.
  /// </summary>
  [CommandOption("--warehouse <WAREHOUSE>")]
  [Description("Warehouse to use. Overrides the value specified for the Snowflake connection.")]
  public string? Warehouse { get; set; }

  /// <summary>
  /// Null means no override, and the connection's own role is used.
  /// </summary>
  [CommandOption("--role <ROLE>")]
  [Description("Role to use. Overrides the value specified for the Snowflake connection.")]
  public string? Role { get; set; }

  // Schema and Database are not overridable for `data` commands, so both always return null.
  string? ISnowflakeCredentialOverrideSettings.Schema => null;

  /// <summary>
  /// Explicit interface implementations keep Schema and Database off the command line while still
  /// satisfying the override contract.
  /// </summary>
  string? ISnowflakeCredentialOverrideSettings.Database => null;
}
