namespace Miberia.Snow.Common.DynamicSql.Tree;

/// <summary>
/// One ordered part of a runtime-constructed source block: literal SQL text or
/// the name of the variable an unresolved marker stands for.
/// </summary>
public sealed record DynamicSqlSourceSegment(string Value, bool IsVariable);
