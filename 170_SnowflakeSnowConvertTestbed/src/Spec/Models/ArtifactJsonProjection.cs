/*
 * Immutable record pairing a view column with a column name; either may stay null.
 */
namespace Snowflake.SnowConvert.Testbed.Spec.Models;

public sealed record ArtifactJsonProjection(
    string ViewColumn = null,
    string Column = null
);
