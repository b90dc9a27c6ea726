namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// One branch arm condition: the construct it belongs to and its condition text.
/// </summary>
/// <param name="ConstructKind">The kind of branching construct.</param>
/// <param name="ConditionText">The condition text of the arm.</param>
public sealed record EtlMiningBranchArm(string ConstructKind, string ConditionText);
