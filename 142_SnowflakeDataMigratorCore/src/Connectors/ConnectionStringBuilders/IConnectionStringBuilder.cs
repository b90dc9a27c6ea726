namespace Snowflake.DataMigrator.Core.Connectors.ConnectionStringBuilders;

/// <summary>
/// Validates a user-supplied connection string at construction and returns its normalized form.
/// </summary>
public interface IConnectionStringBuilder
{
    string Build();
}
