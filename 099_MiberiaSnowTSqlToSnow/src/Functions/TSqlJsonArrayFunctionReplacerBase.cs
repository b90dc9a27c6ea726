/*
 * Shared by the JSON_ARRAY replacers: it selects JSON_ARRAY calls and supplies helpers that find
 * the source call, build an ARRAY_CONSTRUCT_COMPACT array from its arguments and assemble function
 * calls.
 */
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

public abstract class TSqlJsonArrayFunctionReplacerBase : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    protected override object SelectionKey => "JSON_ARRAY";

    protected static SqlFunctionExpr SourceCall(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // Uses the context's original node when it is a function call, and otherwise the node
        // being replaced.
        return ctx.OriginalNode as SqlFunctionExpr ?? node;
    }

    protected static SqlFunctionExpr BuildArray(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The migration status goes on the source call rather than on the node being rewritten.
        SourceCall(node, ctx).SetMigrationStatus(
            ctx.ItemInstance,
            FunctionMigrationStatus.Transformation
        );

        return Call(
            "ARRAY_CONSTRUCT_COMPACT",
            node.ArgumentList.Arguments
                .Select(argument => FunctionArgumentUtils.ToRegularArgument(argument).Expr)
                .ToArray());
    }

    /// <summary>
    /// Wraps each expression as an argument and joins them with commas under a single-name
    /// function.
    /// </summary>
    protected static SqlFunctionExpr Call(string functionName, params SqlExpr[] arguments)
    {
        return Sql.FunctionExpr(
            Sql.SingleNameExpr(functionName),
            Sql.ArgumentList(
                arguments
                    .Select(argument => Sql.Argument(argument))
                    .ToSeq<SqlArgumentBase, SqlComma>()));
    }
}
