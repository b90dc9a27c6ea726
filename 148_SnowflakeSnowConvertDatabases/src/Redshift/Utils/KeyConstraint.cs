namespace Snowflake.SnowConvert.Databases.Redshift.Utils;

/// <summary>
/// A table's primary-key or unique constraint.
/// </summary>
/// <param name="IsPrimaryKey">True for PRIMARY KEY; false for UNIQUE.</param>
/// <param name="Columns">Constraint column names.</param>
public sealed record KeyConstraint(bool IsPrimaryKey, IReadOnlyList<string> Columns);
