/*
 * Adds an INFORMATION_SCHEMA exclusion to negated schema-id comparisons, and a base-table filter
 * to schema-id WHERE clauses over INFORMATION_SCHEMA.TABLES, in the TSql->Snow rewrite. A generic
 * base class holds the negation logic. Two exported subclasses bind it to `SqlNotEq` and `SqlNot`
 * nodes. The comparison reader is injected and is consulted twice per node, once to select it and
 * once to rebuild it.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Extends a negated schema identifier comparison so that the INFORMATION_SCHEMA schema is excluded as well.
/// </summary>
public abstract class TSqlSchemaIdNegatedComparisonFilterBaseReplacer<TNode> : TSqlSingleReplaceAstDelegate<TNode, SqlExpr, TSqlToSnowContext>
    where TNode : SqlExpr
{
    /// <summary>
    /// Finds the schema column in a negated schema-id comparison; both the applicability test and
    /// the rewrite depend on it.
    /// </summary>
    private readonly ITSqlSchemaIdLiteralComparison schemaIdComparison;

    protected TSqlSchemaIdNegatedComparisonFilterBaseReplacer(ITSqlSchemaIdLiteralComparison schemaIdComparison)
    {
        this.schemaIdComparison = schemaIdComparison;
    }

    public override PriorityLevel SCPriority => PriorityLevel.InnerMostOverride;

    /// <summary>
    /// `AnyKey` makes every node of type `TNode` a candidate, so `IsApplicable` alone decides.
    /// </summary>
    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(TNode node, TSqlToSnowContext ctx) =>
        schemaIdComparison.TryGetNegatedSchemaColumn(node, ctx, out _);

    protected override SqlExpr NewNode(TNode node, TSqlToSnowContext ctx)
    {
        // The column is read again rather than cached from `IsApplicable`; if it cannot be read,
        // the node is returned unchanged.
        if (!schemaIdComparison.TryGetNegatedSchemaColumn(node, ctx, out var schemaColumn))
        {
            return node;
        }

        // The decoration is set on the original node before it is wrapped, so later passes can see
        // that this negation was already extended.
        TSqlDecorations.SetSchemaIdNegationExcludingInformationSchema(node, ctx.ItemInstance);
        // The text passed to the literal carries its own single quotes.
        var literal = Sql.LiteralExpr(Sql.Literal("'INFORMATION_SCHEMA'", LiteralKind.String));
        // For example, `c <> 5` becomes `c <> 5 AND col <> 'INFORMATION_SCHEMA'`, where `col` is
        // the column returned by the comparison reader.
        return Sql.And(node, Sql.Different(schemaColumn, literal));
    }
}

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlSchemaIdNotEqFilterReplacer : TSqlSchemaIdNegatedComparisonFilterBaseReplacer<SqlNotEq>
{
    [ImportingConstructor]
    public TSqlSchemaIdNotEqFilterReplacer(ITSqlSchemaIdLiteralComparison schemaIdComparison) : base(schemaIdComparison)
    {
    }
}

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlSchemaIdNotEqualityFilterReplacer : TSqlSchemaIdNegatedComparisonFilterBaseReplacer<SqlNot>
{
    [ImportingConstructor]
    public TSqlSchemaIdNotEqualityFilterReplacer(ITSqlSchemaIdLiteralComparison schemaIdComparison) : base(schemaIdComparison)
    {
    }
}

/// <summary>
/// Restricts a schema-filtered INFORMATION_SCHEMA.TABLES query to base tables by adding a TABLE_TYPE = 'BASE TABLE' condition.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlSchemaIdTablesTypeFilterReplacer : TSqlSingleReplaceAstDelegate<SqlWhereClause, SqlWhereClause, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.InnerMost;

    /// <summary>
    /// The clause must have a condition, no retained catalog kind label, and a schema-id call
    /// decoration before it is rewritten.
    /// </summary>
    protected override bool IsApplicable(SqlWhereClause node, TSqlToSnowContext ctx) =>
        node.Condition is not null
        && string.IsNullOrEmpty(Decorations.GetSystemCatalogRetainedKindLabel(node, ctx.ItemInstance))
        && TSqlDecorations.HoldsSchemaIdCall(node, ctx.ItemInstance);

    protected override SqlWhereClause NewNode(SqlWhereClause node, TSqlToSnowContext ctx)
    {
        // The qualifier decoration is read from the pre-rewrite clause when the context has one,
        // because `node` may be a rebuilt copy.
        var original = ctx.OriginalNode as SqlWhereClause ?? node;
        if (!TSqlDecorations.TryGetSchemaIdTablesBaseTableFilterQualifier(original, ctx.ItemInstance, out var qualifier))
        {
            return node;
        }

        SqlExpr tableTypeColumn = Sql.SingleNameExpr("TABLE_TYPE");
        // An empty or null qualifier leaves `TABLE_TYPE` unqualified. A qualifier `t` gives
        // `t.TABLE_TYPE`.
        if (!string.IsNullOrEmpty(qualifier))
        {
            tableTypeColumn = Sql.QualifiedNameExpr(Sql.SingleNameExpr(qualifier), Sql.SingleNameExpr("TABLE_TYPE"));
        }
        var tableTypeFilter = Sql.Eql(tableTypeColumn, Sql.LiteralExpr(Sql.Literal("BASE TABLE")));
        // The clause is copied with `condition AND TABLE_TYPE = 'BASE TABLE'` rather than changed
        // in place.
        return node.Copy(Sql.And(GovernedCondition(node.Condition), tableTypeFilter), ctx);
    }

    private static SqlExpr GovernedCondition(SqlExpr condition)
    {
        // Non-AND boolean operations are parenthesized so the new AND applies to the whole
        // condition. For example, `a OR b` becomes `(a OR b) AND ...` and not `a OR (b AND ...)`.
        // AND conditions need no parentheses.
        if (condition is SqlBooleanOperation and not SqlAnd)
        {
            return Sql.ParenthesizedExpr(new[] { condition });
        }
        return condition;
    }
}
