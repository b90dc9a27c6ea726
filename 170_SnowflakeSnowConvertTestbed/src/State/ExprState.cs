using System.Collections.Generic;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// Snapshot of a SQL expression node and its operands.
/// Immutable by construction and record-based for structural equality.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record ExprState()
{
    /// <summary>
    /// Key numbers fix the MessagePack layout, so renumbering or reusing one breaks reading
    /// snapshots saved earlier.
    /// </summary>
    [Key(0)]
    public string Op { get; init; } = string.Empty;

    /// <summary>
    /// Only Op has a real default; the other fields use null! and stay null on nodes whose op does
    /// not use them.
    /// </summary>
    [Key(1)]
    public IReadOnlyList<ExprState> Args { get; init; } = null!;

    [Key(2)]
    public string Fn { get; init; } = null!;

    [Key(3)]
    public string Column { get; init; } = null!;

    [Key(4)]
    public string Literal { get; init; } = null!;

    [Key(5)]
    public string Parameter { get; init; } = null!;

    [Key(6)]
    public string TypeName { get; init; } = null!;

    [Key(7)]
    public string Table { get; init; } = null!;

    [Key(8)]
    public IReadOnlyList<string> Boundaries { get; init; } = null!;

    [Key(9)]
    public string Raw { get; init; } = null!;

    [Key(10)]
    public string Reason { get; init; } = null!;

    [Key(11)]
    public LikePatternState Like { get; init; } = null!;

    [Key(12)]
    public string Canonical { get; init; } = null!;

    [Key(13)]
    public IReadOnlyList<string> GroupBy { get; init; } = null!;

    /// <summary>
    /// Maps <see cref="Op"/> to its logical category. Anything not in the switch
    /// falls back to <c>Unknown</c> so the visitor still handles an op the checker
    /// has not been taught about yet.
    /// </summary>
    public ExprCategory GetCategory()
    {
        // The normalized op is checked first, so any spelling Normalize maps onto this list
        // becomes a Comparison before the raw Op reaches the switch below.
        if (IsComparison(PredicateOperators.Normalize(Op)))
            return ExprCategory.Comparison;

        // This match is on the raw, case-sensitive Op, so "AND" is not "and" and falls through to
        // Unknown.
        return Op switch
        {
            "and" => ExprCategory.And,
            "or" => ExprCategory.Or,
            "not" => ExprCategory.Not,
            "count" => ExprCategory.Count,
            "exists" => ExprCategory.Exists,
            "fn" or "cast" or "convert" => ExprCategory.Function,
            "col" or "lit" or "param" or "table" or "type" or "star" => ExprCategory.Leaf,
            "opaque" => ExprCategory.Opaque,
            _ => ExprCategory.Unknown
        };
    }

    /// <summary>
    /// Both spellings of equality ("=", "==") and of inequality ("&lt;&gt;", "!=") are listed, so
    /// either form counts as a comparison.
    /// </summary>
    private static bool IsComparison(string op) => op switch
    {
        "==" or "<>" or "<=" or "!=" or ">=" or "IN" or "NOT IN" or "BETWEEN"
            or "IS NULL" or "LIKE" or "IS NOT NULL" or "<" or "=" or ">" => true,
        _ => false
    };
}

/// <summary>
/// Single-dispatch visitor over <see cref="ExprState"/> nodes, parameterized by a context
/// type and a return type. Subclasses override only the categories they care about; the
/// base <see cref="VisitUnknown"/> is the default for anything else.
/// </summary>
internal abstract class ExprVisitor<TContext, TResult>
{
    /// <summary>
    /// Returned for categories without a specialized override, and for ops the
    /// checker has not been taught about yet.
    /// </summary>
    protected abstract TResult VisitUnknown(ExprState node, TContext context);

    /// <summary>
    /// Routing goes through GetCategory, so a new ExprCategory needs a case here or its nodes reach
    /// VisitUnknown.
    /// </summary>
    public TResult Visit(ExprState node, TContext context) =>
        node.GetCategory() switch
        {
            ExprCategory.And => VisitAnd(node, context),
            ExprCategory.Or => VisitOr(node, context),
            ExprCategory.Not => VisitNot(node, context),
            ExprCategory.Comparison => VisitComparison(node, context),
            ExprCategory.Count => VisitCount(node, context),
            ExprCategory.Exists => VisitExists(node, context),
            ExprCategory.Function => VisitFunction(node, context),
            ExprCategory.Leaf => VisitLeaf(node, context),
            ExprCategory.Opaque => VisitOpaque(node, context),
            _ => VisitUnknown(node, context)
        };

    /// <summary>
    /// Each default forwards to VisitUnknown, so a subclass overrides only the categories it
    /// handles.
    /// </summary>
    protected virtual TResult VisitAnd(ExprState node, TContext context) =>
        VisitUnknown(node, context);

    protected virtual TResult VisitOr(ExprState node, TContext context) =>
        VisitUnknown(node, context);

    protected virtual TResult VisitNot(ExprState node, TContext context) =>
        VisitUnknown(node, context);

    protected virtual TResult VisitComparison(ExprState node, TContext context) =>
        VisitUnknown(node, context);

    protected virtual TResult VisitCount(ExprState node, TContext context) =>
        VisitUnknown(node, context);

    protected virtual TResult VisitExists(ExprState node, TContext context) =>
        VisitUnknown(node, context);

    protected virtual TResult VisitFunction(ExprState node, TContext context) =>
        VisitUnknown(node, context);

    protected virtual TResult VisitLeaf(ExprState node, TContext context) =>
        VisitUnknown(node, context);

    protected virtual TResult VisitOpaque(ExprState node, TContext context) =>
        VisitUnknown(node, context);
}
