/*
 * Flags top-level WITH CTE statements that can't be carried over as written. IsApplicable selects
 * a WITH whose inner statement fails IsValidQuery. It also selects a valid WITH that carries a
 * WITH-DELETE decoration and was not swapped in place by the keep-set swap. ReplaceTopLevel keeps
 * the node and adds one of two EWIs, depending on whether the CTE source is a non-updatable MERGE
 * target. It then marks the node as an invalid top-level object.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlNotSupportedWithQuery
    : TSqlTopLevelQueryReplaceAstDelegate<SqlWithCte, SqlQuery>
{
    private readonly WithMergeReplacer withMergeReplacer;
    /// <summary>
    /// Reports whether a decorated WITH-DELETE was rewritten in place; such statements are not
    /// flagged.
    /// </summary>
    private readonly IWithDeleteKeepSetSwap keepSetSwap;

    [ImportingConstructor]
    public TSqlNotSupportedWithQuery(
        WithMergeReplacer withMergeReplacer,
        IWithDeleteKeepSetSwap keepSetSwap)
    {
        this.withMergeReplacer = withMergeReplacer;
        this.keepSetSwap = keepSetSwap;
    }

    protected override bool IsApplicable(SqlWithCte node, TSqlToSnowContext context)
    {
        if (!IsValidQuery(node.Statement))
        {
            return true;
        }

        return IsWithDeleteUnclaimedByAnyRewrite(node, context);
    }

    private bool IsWithDeleteUnclaimedByAnyRewrite(SqlWithCte node, TSqlToSnowContext context)
    {
        // Both conditions are needed: the WITH-DELETE decoration alone is not enough if the
        // keep-set swap already handled the statement in place.
        return TSqlDecorations.HasWithDeleteDecoration(node, context.ItemInstance)
               && !keepSetSwap.IsSwappedInPlace(node, context);
    }

    protected override bool ReplaceTopLevel(SqlWithCte node, TSqlToSnowContext ctx, out SqlQuery result)
    {
        // The node is returned unchanged; only decorations are added.
        result = node;

        var source = WithMergeReplacer.SourceWith(ctx, node);

        // A non-updatable MERGE target CTE gets the code-unit-not-transformed EWI; every other
        // WITH gets NotDefinedNode with the argument "WITH CTE".
        if (withMergeReplacer.IsNonUpdatableMergeTargetCte(source, ctx))
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SqlCodeUnitNotTransformed);
        }
        else
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.NotDefinedNode, args: "WITH CTE");
        }
        // Both branches mark the statement as an invalid top-level object.
        Decorations.SetInvalidTopLevelObject(ctx.ItemInstance, result);
        return true;
    }

    /// <summary>
    /// Whether the statement under a WITH is one the WITH stays valid over (TSqlWithQueryReplacerSelect
    /// flags a WITH ... SELECT only when it is not).
    /// </summary>
    internal static bool IsValidQuery(ISqlStatement query)
    {
        // For example, WITH ... INSERT is valid, WITH ... SELECT ... INTO is not, and any
        // statement kind not listed here, such as MERGE, falls to the default arm and is invalid.
        return query switch
        {
            SqlInsertStatement or SqlDeleteStatement or TSqlUpdateStatement => true,
            SqlSelect select => select.SelectBody.IntoClause == null,
            SqlSetOperation operation => ValidSetOperaton(operation),
            _ => false
        };
    }

    private static bool ValidSetOperaton(SqlSetOperation node)
    {
        // Only the left branch of the set operation is checked; it must be a plain SELECT without
        // INTO.
        return node.Left is SqlSelect select
               && select.SelectBody.IntoClause == null;
    }
}
