using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlNullSafeEqualityUtils
{
    private static SqlEmit Sql { get => SqlEmit.Instance; }

    /// <summary>
    /// Checks if the comparison is admitted as a NULL-safe equality, looking at
    /// the original node when the context has one and at the node itself otherwise.
    /// </summary>
    /// <param name="node">The comparison node.</param>
    /// <param name="ctx">The current context.</param>
    public static bool IsNullSafeEqualityAdmitted(this SqlComparisonOperation node, TSqlToSnowContext ctx)
    {
        // The decision is read from the original node so a rewritten comparison keeps its
        // decoration.
        return TSqlDecorations.IsNullSafeEquality(ctx.OriginalNode as SqlComparisonOperation ?? node, ctx.ItemInstance);
    }

    /// <summary>
    /// Builds EQUAL_NULL(left, right), which treats two NULLs as equal.
    /// </summary>
    public static SqlFunctionExpr EqualNull(SqlExpr left, SqlExpr right)
    {
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("EQUAL_NULL"),
            Sql.ArgumentList(
                Sql.Argument(left),
                Sql.Argument(right)
        ));
    }
}
