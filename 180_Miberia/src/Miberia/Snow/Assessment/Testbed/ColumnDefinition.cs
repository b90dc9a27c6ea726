using Snowflake.SnowConvert.Testbed.Contracts;
namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// One output-schema column definition — a structural fact about a table or view creation
/// statement's result shape.
///
/// <para>Contract: <c>schema/column-definition_v1.avsc</c>.</para>
/// </summary>
public sealed record ColumnDefinition(
    /// <summary>Declared output column name.</summary>
    string Name,
    /// <summary>
    /// One of <see cref="ColumnDefinition.PhysicalKind"/>,
    /// <see cref="ColumnDefinition.AliasKind"/>, or
    /// <see cref="ColumnDefinition.ExpressionKind"/>. Each kind is exhaustive
    /// over its case family; none is a binary distinction of the other.
    /// </summary>
    string Kind,
    /// <summary>
    /// For <see cref="ColumnDefinition.ExpressionKind"/> only: the
    /// verbatim source text of the expression.
    /// </summary>
    string? Expression = null,
    /// <summary>
    /// For <see cref="ColumnDefinition.ExpressionKind"/> only: the set of
    /// input column names the expression references, in occurrence order.
    /// When the same name appears multiple times in the source (e.g.
    /// <c>X * X</c>), the array contains the name once per occurrence —
    /// the array is a faithful trace of reference sites, not a deduped
    /// referenced-columns set. Consumers downstream of the bare provider
    /// deducing a set view apply their own dedup at the consumer layer.
    /// </summary>
    IReadOnlyList<string>? SourceColumns = null)
{
    /// <summary>Kind value: the column is a physical column passed through by name.</summary>
    public const string PhysicalKind = "physical";

    /// <summary>Kind value: the column is an alias of another column.</summary>
    public const string AliasKind = "alias";

    /// <summary>Kind value: the column is computed from an expression.</summary>
    public const string ExpressionKind = "expression";

    /// <summary>
    /// The expression parsed into a structured <see cref="ValueNode"/> tree, populated
    /// alongside the Expression verbatim when the parser can recover
    /// structure. A local AST handle that consumers can prefer over re-parsing.
    /// Absent when the parser records only the source text.
    /// </summary>
    public ValueNode? ValueExpression { get; init; }
}
