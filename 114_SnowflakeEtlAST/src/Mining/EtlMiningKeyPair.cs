namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// One key equality of a join, as a pair of port references.
/// </summary>
/// <param name="Left">Left side reference, or <c>null</c>.</param>
/// <param name="Right">Right side reference, or <c>null</c>.</param>
public sealed record EtlMiningKeyPair(EtlMiningPortRef? Left, EtlMiningPortRef? Right);
