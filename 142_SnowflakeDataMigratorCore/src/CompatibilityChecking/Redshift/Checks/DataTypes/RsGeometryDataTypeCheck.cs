/*
 * Flags GEOMETRY columns that hold shapes with more than two dimensions by counting the rows where
 * ST_NDims is greater than 2.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.CompatibilityChecking.Interfaces;
using Snowflake.DataMigrator.Core.DbExecutors;

namespace Snowflake.DataMigrator.Core.CompatibilityChecking.Redshift.Checks.DataTypes;

public sealed class RsGeometryDataTypeCheck: RsComplexDataTypeCheck
{
    public RsGeometryDataTypeCheck([FromKeyedServices("redshift")] IDbExecutor dbExecutor, ILogger<RsGeometryDataTypeCheck> logger) : base(dbExecutor, logger)
    {
    }

    public override string TypeName => "GEOMETRY";


    public override string Warning => "Snowflake only supports 2D shapes.";

    /// <summary>
    /// Placeholders are filled by FormatScript with the normalized schema, table and column. Any
    /// count above zero makes Check return false and log the 2D warning.
    /// </summary>
    public override string Script => @"
SELECT
    COUNT(*) as invalid_records
FROM
    {0}.{1}
WHERE
    ST_NDims({2}) > 2;
";
}
