using Snowflake.DataMigrator.Core.Infrastructure;

namespace Snowflake.DataMigrator.Core.CompatibilityChecking.Interfaces;

/// <summary>
/// One compatibility check. TableMetadata is set before ShouldCheck and Check are called.
/// </summary>
public interface ICheck
{
    TableMetadata TableMetadata { get; set; }

    /// <summary>
    /// True when the check applies to the current table.
    /// </summary>
    bool ShouldCheck();

    /// <summary>
    /// True when the table passes the check.
    /// </summary>
    Task<bool> Check();
}
