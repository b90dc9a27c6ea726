namespace Snowflake.SnowConvert.Cli.Commands;

/// <summary>
/// Shared surface for the optional Snowflake credential overrides accepted by CLI
/// commands that may open a Snowflake connection.
/// </summary>
public interface ISnowflakeCredentialOverrideSettings
{
    /// <summary>Snowflake warehouse to override.</summary>
    string Warehouse { get; }

    /// <summary>Snowflake schema to override.</summary>
    string Schema { get; }

    /// <summary>Snowflake role to override.</summary>
    string Role { get; }

    /// <summary>Snowflake database to override.</summary>
    string Database { get; }

    /// <summary>
    /// An empty string counts the same as null, so passing an empty value does not count as an
    /// override. For example, Warehouse "" with every other value null yields false.
    /// </summary>
    public bool HasAnyOverrides =>
        !string.IsNullOrEmpty(Warehouse)
        || !string.IsNullOrEmpty(Schema)
        || !string.IsNullOrEmpty(Role)
        || !string.IsNullOrEmpty(Database);
}
