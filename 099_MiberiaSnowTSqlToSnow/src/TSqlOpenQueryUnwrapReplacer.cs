/*
 * Turns OPENQUERY calls decorated as unwrappable into a derived table built from the transformed
 * passthrough query. TryBuildDerivedTable takes the passthrough text and transforms it with an
 * embedded transformer. It then wraps the first resulting query as a subquery and clears the
 * OPENQUERY missing-object record. If any step fails, NewNode returns the original call with an
 * EWI whose argument is the node type name in upper case.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replaces a forwarding T-SQL OPENQUERY(linked_server, 'passthrough_query') table-valued
/// function with a derived table containing the transformed passthrough query. When the
/// passthrough query can't be transformed, the call is kept and marked with an EWI.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlOpenQueryUnwrapReplacer
    : TSqlSingleReplaceAstDelegate<SqlTableValuedFunctionCall, SqlTableFactor, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool IsApplicable(SqlTableValuedFunctionCall node, TSqlToSnowContext context)
        => TSqlOpenQueryUnwrapUtils.IsOpenQueryCall(node)
           && TSqlDecorations.IsUnwrappableOpenQuery(node, context.ItemInstance);

    protected override SqlTableFactor NewNode(SqlTableValuedFunctionCall node, TSqlToSnowContext ctx)
    {
        if (TryBuildDerivedTable(node, ctx, out var derivedTable))
        {
            return derivedTable;
        }

        // This is reached when no derived table could be built; the call stays as is, with the EWI
        // placed with CommentPos.None.
        EwiProcessor.AddEwiDecoration(
            node,
            ctx,
            IssueName.TSqlOpenQueryNotSupported,
            CommentPos.None,
            NamingUtils.GetNodeTypeName(node).ToUpper());
        return node;
    }

    private bool TryBuildDerivedTable(
        SqlTableValuedFunctionCall node,
        TSqlToSnowContext ctx,
        out SqlDerivedTableFactor derivedTable)
    {
        // The out value must be set before the early returns, which all leave it null.
        derivedTable = null;

        // Without passthrough query text there is nothing to transform, so the call keeps its
        // original form.
        if (!TSqlOpenQueryUnwrapUtils.TryGetPassThroughQuery(node, out var passThroughQuery))
        {
            return false;
        }

        // The passthrough text is run through the embedded transformer with the current context
        // and the call node.
        var inner = new TSqlEmbeddedTransformer<TSqlToSnowContext>(ctx, node);
        if (!inner.TryTransformEmbeddedSql(passThroughQuery, out _, out IAst astFromInner))
        {
            return false;
        }

        // Only the first query of the transformed AST is used, and a null here means the text held
        // no query to wrap.
        var query = TSqlOpenQueryUnwrapUtils.GetFirstQuery(astFromInner);
        if (query == null)
        {
            return false;
        }

        // The call's options are carried over onto the new derived table.
        derivedTable = SqlEmit.Instance.DerivedTableFactor(
            SqlEmit.Instance.SubQuery(query, true, true),
            node.Options);

        // The missing-object record is removed only after a successful build, so a failed unwrap
        // keeps it.
        TSqlOpenQueryUnwrapUtils.RemoveOpenQueryMissingObject(node, ctx);
        return true;
    }
}
