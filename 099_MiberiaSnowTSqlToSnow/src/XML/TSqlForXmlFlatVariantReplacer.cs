/*
 * Rewrites T-SQL FOR XML and XML namespace constructs for the Snow target through four exported
 * replacers, each acting only on nodes that decorations or TSqlXmlFunctionHandler select. The
 * flat-variant replacer turns a decorated FOR XML select into a single Result column. That column
 * aggregates one OBJECT_CONSTRUCT per row with ARRAY_AGG, and the replacer removes the FOR and
 * ORDER BY clauses. The namespace prologue replacer drops XMLNAMESPACES CTEs from a WITH
 * statement, may hand what remains to the injected insert rewriter, and keeps the result-set
 * declaration mark. The other two replacers remove a decorated FOR clause and collapse a decorated
 * STUFF call to its unwrapped first argument.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.XML;

/// <summary>
/// Rewrites a flat FOR XML query into one aggregated document: each row becomes an
/// OBJECT_CONSTRUCT of its keyed columns, the rows are gathered with ARRAY_AGG in the
/// source order, and the result is wrapped under the root name when one is given.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlForXmlFlatVariantReplacer : TSqlSingleReplaceAstDelegate<
    SqlSelectBody,
    SqlSelectBody,
    TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// All three conditions must hold, and the last one guards NewNode, which reads the keyed
    /// columns again and uses them without a null check.
    /// </summary>
    protected override bool IsApplicable(SqlSelectBody node, TSqlToSnowContext ctx)
    {
        return node is TSqlSelectBody selectBody
            && TSqlDecorations.GetForXmlFlatVariant(GetDecoratedNode(selectBody, ctx), ctx.ItemInstance)
            && TSqlForXmlFlatVariantMatcher.TryReadKeyedColumns(selectBody) != null;
    }

    protected override SqlSelectBody NewNode(SqlSelectBody selectBody, TSqlToSnowContext ctx)
    {
        // Input that is not a T-SQL select body is returned as it is.
        if (selectBody is not TSqlSelectBody tsqlSelectBody)
        {
            return selectBody;
        }

        // Decorations are read from the node GetDecoratedNode returns, while the columns, ORDER BY
        // and clauses come from tsqlSelectBody itself.
        var node = GetDecoratedNode(tsqlSelectBody, ctx);
        IReadOnlyList<KeyValuePair<string, SqlExpr>> columns =
            TSqlForXmlFlatVariantMatcher.TryReadKeyedColumns(tsqlSelectBody);
        var renderings = TSqlDecorations.GetForXmlValueRenderings(node, ctx.ItemInstance);

        // Every column yields its key and its value as document text.
        var arguments = new List<SqlArgumentBase>();
        // Arguments alternate key and value in column order, and the column index also picks that
        // column's rendering; for columns (id, c1) and (name, c2) this gives 'id', text(c1),
        // 'name', text(c2).
        for (int column = 0; column < columns.Count; column++)
        {
            arguments.Add(Sql.Argument(
                Sql.LiteralExpr(columns[column].Key)));
            arguments.Add(Sql.Argument(TSqlForXmlValueText.AsDocumentText(
                columns[column].Value,
                TSqlForXmlValueText.Decode(renderings, column))));
        }

        // The OBJECT_CONSTRUCT call is the per-row value that BuildDocument aggregates, ordered by
        // the source ORDER BY and wrapped by the root name.
        var documentNode = BuildDocument(
            Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"OBJECT_CONSTRUCT"),
                Sql.ArgumentList(arguments)),
            tsqlSelectBody.OrderByClause,
            TSqlDecorations.GetForXmlFlatVariantRoot(node, ctx.ItemInstance));

        // The whole original projection is replaced by this single aliased document column.
        var selectList = new List<SqlExpr>
        {
            Sql.ExprAlias(documentNode, Sql.AsClause(Sql.SimpleName((SqlIdent)"Result"), true)),
        };

        // Drop the FOR clause and the ORDER BY, whose ordering now lives inside the aggregate.
        var clauses = CommonUtils.RemoveElementsFromSequence<SqlSelectBodyClause, SqlOrderBy>(
            CommonUtils.RemoveElementsFromSequence<SqlSelectBodyClause, TSqlForClause>(
                tsqlSelectBody.SelectBodyClauses,
                null),
            null);

        // Mark the source node with an EWI for the rewritten FOR XML projection.
        EwiProcessor.AddEwiDecoration(
            tsqlSelectBody,
            ctx,
            IssueName.DocumentElementType);

        // The copy takes the new one-column select list and the clause list without FOR and ORDER
        // BY.
        return tsqlSelectBody.Copy(
            null,
            selectList,
            clauses,
            ctx);
    }

    /// <summary>
    /// IsApplicable and NewNode both go through this helper, so the applicability test and the
    /// rewrite read decorations from the same node.
    /// </summary>
    private static TSqlSelectBody GetDecoratedNode(TSqlSelectBody node, TSqlToSnowContext ctx)
    {
        return TSqlDecorations.GetDecoratedForXmlSelectBody(node, ctx, TSqlDecorations.GetForXmlFlatVariant);
    }

    /// <summary>
    /// With an ORDER BY, the row aggregate is ARRAY_AGG(row) WITHIN GROUP with the converted order;
    /// otherwise it is a plain ARRAY_AGG(row). A null or empty root returns the bare array, and a
    /// root such as "Items" gives OBJECT_CONSTRUCT('Items', ARRAY_AGG(row)).
    /// </summary>
    private static SqlExpr BuildDocument(SqlExpr row, SqlOrderBy orderBy, string rootName)
    {
        var rowArguments = Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(row) });

        SqlExpr aggregate;
        if (orderBy == null)
        {
            aggregate = Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"ARRAY_AGG"), rowArguments);
        }
        else
        {
            aggregate = Sql.CompositeFunction(
                Sql.SingleNameExpr((SqlIdent)"ARRAY_AGG"),
                rowArguments,
                new ISqlPostFunction[]
                {
                    Sql.WithinGroup(true, true, TSqlForXmlElementOrder.AsSourceOrders(orderBy)),
                });
        }

        if (string.IsNullOrEmpty(rootName))
        {
            return aggregate;
        }

        return Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"OBJECT_CONSTRUCT"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.LiteralExpr(rootName)),
                Sql.Argument(aggregate),
            }));
    }
}

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlForXmlNamespacePrologueReplacer : TSqlTopLevelQueryReplaceAstDelegate<
    SqlWithCte,
    ISqlStatement>
{
    /// <summary>
    /// Supplied by composition through the importing constructor and used only to turn a remaining
    /// WITH ... INSERT into a new insert statement.
    /// </summary>
    private readonly IWithInsertIntoRewriter withInsertIntoReplacer;

    [ImportingConstructor]
    public TSqlForXmlNamespacePrologueReplacer(IWithInsertIntoRewriter withInsertIntoReplacer)
    {
        this.withInsertIntoReplacer = withInsertIntoReplacer;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(SqlWithCte node, TSqlToSnowContext context)
        => TSqlXmlFunctionHandler.IsNamespacePrologueDropped(node, context);

    protected override bool ReplaceTopLevel(
        SqlWithCte node,
        TSqlToSnowContext ctx,
        out ISqlStatement result)
    {
        // The replacement always reports success, even when the result is just the inner
        // statement.
        result = GetStatementWithoutPrologue(node, ctx);
        // Without the prologue the remaining query may stand alone; keep its result set declared.
        if (result is ISqlSetQuery setQuery && ReturnsResultSet(node, ctx))
        {
            TSqlDecorations.MarkShouldDeclareResultset(setQuery, ctx.ItemInstance);
        }

        return true;
    }

    /// <summary>
    /// A decoration on either the node being replaced or the context's original WITH node counts.
    /// </summary>
    private static bool ReturnsResultSet(SqlWithCte node, TSqlToSnowContext ctx)
    {
        return TSqlDecorations.GetShouldDeclareResultset(node, ctx.ItemInstance)
            || (ctx.OriginalNode is SqlWithCte originalNode
                && TSqlDecorations.GetShouldDeclareResultset(originalNode, ctx.ItemInstance));
    }

    private ISqlStatement GetStatementWithoutPrologue(SqlWithCte node, TSqlToSnowContext ctx)
    {
        // Only the namespace CTEs are removed; for WITH XMLNAMESPACES(...), c AS (...) SELECT ...,
        // the CTE c is kept, and with no CTE left the bare inner statement is returned.
        var ctes = node.CTEs.Where(element => element is not TSqlXmlNameSpaceCTE).ToList();
        if (ctes.Count == 0)
        {
            return node.Statement;
        }

        var newNode = node.Copy(null, ctes, null, node.Statement, ctx);
        // When the remaining WITH wraps an insert that uses a query, the injected rewriter
        // produces the insert statement instead of the copied WITH node.
        if (withInsertIntoReplacer.IsApplicable(newNode)
            && withInsertIntoReplacer.IsInsertUsingQuery(newNode.Statement))
        {
            return withInsertIntoReplacer.GetNewInsertStatement(newNode);
        }

        return newNode;
    }
}

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlForXmlPathClauseReplacer : BaseRemoveNodeReplacer<TSqlForClause, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(TSqlForClause node, TSqlToSnowContext ctx)
    {
        // The parent is expected to be a T-SQL select body, and the cast throws otherwise; a
        // non-empty element decoration on it makes this FOR clause removable.
        var selectBody = (TSqlSelectBody)ctx.Parent;

        return !string.IsNullOrEmpty(TSqlDecorations.GetElementForXMLClause(selectBody, ctx.ItemInstance));
    }
}

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlStuffForXmlPathCollapseReplacer : TSqlSingleReplaceAstDelegate<
    SqlFunctionExpr,
    SqlExpr,
    TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    /// <summary>
    /// Selection keys limit this replacer to calls named STUFF before IsApplicable checks the
    /// collapse decoration.
    /// </summary>
    protected override object[] GetSelectionKeys() => ["STUFF"];

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        return TSqlDecorations.GetCollapseStuffOverForXmlPath(node, ctx.ItemInstance);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // Replace the STUFF call with the unwrapped value of its first argument.
        return TSqlForXmlStringAggMatcher.UnwrapXmlValue(
            node.ArgumentList.Arguments.First.GetExpression());
    }
}
