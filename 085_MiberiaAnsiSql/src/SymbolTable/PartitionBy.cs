using System.Collections.Generic;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Miberia.Common.SymbolTable.Interfaces;

#nullable enable
namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// Physical partition metadata for one partition of a partitioned table.
/// </summary>
public sealed record PartitionDefinition(
    /// <summary>SQL object name of the partition.</summary>
    string Name,
    /// <summary>Partition strategy: "range" or "list".</summary>
    string Strategy,
    /// <summary>Bound values, in source order.</summary>
    IReadOnlyList<PartitionValue> Values,
    /// <summary>True for the default partition.</summary>
    bool IsDefault)
{
    /// <summary>
    /// Strategy holds one of these lowercase strings; the record does not check it, so comparisons
    /// must use these constants.
    /// </summary>
    public const string RangeStrategy = "range";
    public const string ListStrategy = "list";
}

/// <summary>
/// One partition bound value: an expression/literal, MAXVALUE, or NULL.
/// </summary>
public sealed record PartitionValue(
    /// <summary>"expr", "maxvalue" or "null".</summary>
    string Kind,
    /// <summary>Rendered SQL text of an expression value ("expr" kind only).</summary>
    string? Rendered)
{
    /// <summary>
    /// Rendered is meaningful only when Kind is ExprKind; for maxvalue and null it is expected to
    /// be null.
    /// </summary>
    public const string ExprKind = "expr";
    public const string MaxValueKind = "maxvalue";
    public const string NullKind = "null";
}

/// <summary>
/// Semantics of one RANGE bound (unit kind + raw values).
/// Text renderings stay in <see cref="PartitionValue"/>.
/// </summary>
public sealed record PartitionRangeBounds(
    /// <summary>"date" or "numeric".</summary>
    string Kind,
    /// <summary>This partition's lower bound (raw literal/number).</summary>
    string Low,
    /// <summary>This partition's upper bound (raw literal/number).</summary>
    string High,
    /// <summary>Date unit of the range, if any.</summary>
    string? Period)
{
    /// <summary>Boundaries step by a date unit.</summary>
    public const string DateKind = "date";
    /// <summary>Boundaries step by a numeric interval.</summary>
    public const string NumericKind = "numeric";
}
