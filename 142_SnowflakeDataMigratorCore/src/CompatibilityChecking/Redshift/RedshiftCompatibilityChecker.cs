/*
 * Runs every Redshift-keyed check registered in dependency injection against one table and reports
 * whether all the applicable ones passed. CheckTable gives each check the table, skips checks that
 * decline it, marks the table as needing unload and load transformations, then awaits the check. A
 * failure does not stop the loop, so every applicable check still runs.
 */
using Microsoft.Extensions.DependencyInjection;
using Snowflake.DataMigrator.Core.CompatibilityChecking.Interfaces;
using Snowflake.DataMigrator.Core.Infrastructure;

namespace Snowflake.DataMigrator.Core.CompatibilityChecking.Redshift;

public class RedshiftCompatibilityChecker(
    [FromKeyedServices("redshift")]
    IEnumerable<ICheck> compatibilityChecks) : ICompatibilityChecker
{
    public IEnumerable<ICheck> CompatibilityChecks { get; } = compatibilityChecks;

    /// <summary>
    /// Returns true when no applicable check fails, including when the collection is empty or every
    /// check declines the table. Checks run one after another, in the order the container supplies
    /// them.
    /// </summary>
    public async Task<bool> CheckTable(TableMetadata table)
    {
        bool checkSucceeded = true;
        foreach (ICheck check in CompatibilityChecks)
        {
            // The table must be assigned before ShouldCheck, because both ShouldCheck and Check
            // read the table from the check itself.
            check.TableMetadata = table;
            if (!check.ShouldCheck())
            {
                continue;
            }

            // Reached only for checks that apply, so a table that is not a TableMetadataRedshift
            // throws InvalidCastException only when some check accepts it.
            TableMetadataRedshift redshiftTable = (TableMetadataRedshift)table;
            // Both flags are set before Check runs and stay set whether the check passes or fails.
            redshiftTable.RequiresUnloadTransformation = true;
            redshiftTable.RequiresLoadTransformation = true;

            if (!await check.Check())
            {
                checkSucceeded = false;
            }
        }

        return checkSucceeded;
    }
}
