/*
 * Replaces a CREATE FUNCTION that carries a chain-walk decoration with two emitted definitions: a
 * rowset function and a picking function, with the picking function returned in its place.
 * IsApplicable reads the decoration and hands it to the later steps through the local context.
 * BeforeChildren and AfterChildren set and then clear the shared function-pattern state and
 * inside-function flag around the visit of the children. NewNode builds both functions and
 * attaches the rowset function to the picking one by decoration, so a later statement handler can
 * write it.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools; // SearchState lives here.
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.ChainWalk;

/// <summary>
/// Emits a recognized chain-walking function as a Snowflake rowset function
/// plus a function that picks from it; the rowset function is attached to the
/// picking function so the statement handler can write it first.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlChainWalkCreateFunctionReplacer : TSqlTopLevelObjectReplaceAstDelegate<SqlCreateFunction, SqlDataDefinitionLanguage, TSqlChainWalkUdfContext>
{
    public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.First;

    public override bool PreserveInnerComments => false;

    protected override bool IsApplicable(SqlCreateFunction node, TSqlToSnowContext context, out TSqlChainWalkUdfContext localCtx)
    {
        // The out parameter must be assigned on every path, so default is set first and is what
        // callers get when no decoration is found.
        localCtx = default;
        if (TSqlDecorations.GetChainWalkUdf(node, context.ItemInstance) is not { } decoration)
        {
            return false;
        }
        localCtx = new TSqlChainWalkUdfContext { Walk = decoration };
        return true;
    }

    protected override void BeforeChildren(SqlCreateFunction node, Miberia.Snow.TSqlToSnow.TSqlToSnowContext ctx, ref TSqlChainWalkUdfContext localCtx)
    {
        // Children visited under this function see a fresh FunctionPatternInfo and the flag set;
        // AfterChildren resets both, so they hold only between these two calls and do not carry
        // over to the next function.
        ctx.FunctionPattern = new FunctionPatternInfo();
        ctx.IsInsideFunction = true;
        base.BeforeChildren(node, ctx, ref localCtx);
    }

    protected override void AfterChildren(SqlCreateFunction node, Miberia.Snow.TSqlToSnow.TSqlToSnowContext ctx, ref TSqlChainWalkUdfContext localCtx)
    {
        ctx.FunctionPattern = null;
        ctx.IsInsideFunction = false;
        base.AfterChildren(node, ctx, ref localCtx);
    }

    /// <summary>
    /// Uses the body after its children have been converted: if it holds exactly one table-or-query
    /// factor, that factor's name wins. With none or several factors, for example two tables
    /// joined, the table recorded in the decoration is used instead.
    /// </summary>
    private static SqlName ConvertedTable(SqlCreateFunction node, TSqlChainWalkUdf walk)
    {
        if (node.Body is { HasValue: true } body &&
            body.Value.DescendentCompounds(false).OfType<SqlTableOrQueryFactor>().ToList() is { Count: 1 } factors)
        {
            return factors[0].TableOrQuery;
        }

        return walk.Table.TableOrQuery;
    }

    protected override SqlDataDefinitionLanguage NewNode(SqlCreateFunction node, Miberia.Snow.TSqlToSnow.TSqlToSnowContext ctx, ref TSqlChainWalkUdfContext localCtx)
    {
        var walk = localCtx.Walk;
        var table = ConvertedTable(node, walk);
        var rows = TSqlChainWalkUdfEmitter.RowsFunction(walk, node, table);
        var pick = TSqlChainWalkUdfEmitter.PickFunction(walk, node, ObjectTaggingProvider.GetObjectTagComment(ctx));
        // The rowset function is not returned itself, so this decoration on the picking node,
        // keyed by the item instance, is the only way it reaches the statement handler.
        TSqlDecorations.SetChainWalkRowsFunction(pick, rows, ctx.ItemInstance);
        return pick;
    }
}
