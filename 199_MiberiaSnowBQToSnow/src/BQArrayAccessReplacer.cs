/*
 * Rewrites array element access according to the function wrapped around the index. OFFSET and
 * ORDINAL stay plain indexing, with ORDINAL shifted to zero-based, while SAFE_OFFSET and
 * SAFE_ORDINAL become calls to PUBLIC.SAFE_OFFSET_UDF, whose definition is registered with the
 * context's UDF manager. The plain-index forms and unrecognized indexes get an EWI decoration
 * saying the result is null rather than an out-of-bounds error.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQArrayAccessReplacer : SingleReplaceAstDelegate<SqlArrayAccess, SqlExpr, BQToSnowContext>
{
    private const string SafeOffsetUdf = "SAFE_OFFSET_UDF";

    protected override SqlExpr NewNode(SqlArrayAccess node, BQToSnowContext ctx)
    {
        SqlExpr result;

        var indexFunctionExpr = node.DimsExpr.Expr as SqlFunctionExpr;
        // An index that is not a function call makes this null and falls to the default case;
        // matching ignores letter case.
        switch (indexFunctionExpr?.GetNodeName()?.ToUpper())
        {
            case "OFFSET":
                //rule 1
                result = node.Copy(
                    expr: null,
                    dimsExpr: Sql.DimsExpr(GetIndexArgument(indexFunctionExpr)));
                    
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ArrayAccessProducesNullInsteadOfOutOfBounds);
                break;

            // ORDINAL is one-based, so ORDINAL(1) becomes [1 - 1], the first element.
            case "ORDINAL":
                //rule 2
                result = node.Copy(
                    expr: null,
                    dimsExpr: Sql.DimsExpr(
                        SubtractOneToIndex(GetIndexArgument(indexFunctionExpr))
                    ));
                    
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ArrayAccessProducesNullInsteadOfOutOfBounds);
                break;

        case "SAFE_OFFSET":
        //rule 3
            result = TransformToOffsetUdf(node.Expr, GetIndexArgument(indexFunctionExpr), ctx);

            break;

        // The UDF receives the array and the already adjusted index, so SAFE_ORDINAL(3) passes 3 -
        // 1.
        case "SAFE_ORDINAL":
            //rule 4
            result = TransformToOffsetUdf(node.Expr, SubtractOneToIndex(GetIndexArgument(indexFunctionExpr)), ctx);
            break;

        // Unknown index forms keep the original node unchanged, still marked with the warning.
        default:
            result = node;
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ArrayAccessProducesNullInsteadOfOutOfBounds);
                break;
        }

        return result;
    }

    private SqlExpr GetIndexArgument(SqlFunctionExpr functionExpr)
    {
        // Only the first argument is read; any further arguments are dropped.
        return functionExpr.ArgumentList.Arguments.First.GetExpr();
    }

    private SqlFunctionExpr TransformToOffsetUdf(SqlExpr arrayName, SqlExpr indexValue, BQToSnowContext context)
    {
        var arguments = new List<SqlArgumentBase>
        {
            Sql.Argument(arrayName),
            Sql.Argument(indexValue)
        };

        var result = Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident($"PUBLIC.{SafeOffsetUdf}")),
            Sql.ArgumentList(arguments)
        );

        // With no UDF manager the call is still emitted, but no definition is registered.
        context.UdfManager?.AddUDF(SafeOffsetUdf, context);
        return result;
    }

    private SqlExpr SubtractOneToIndex(SqlExpr index)
    {
        return Sql.Minus(index, Sql.SignedNumericLiteral(1));
    }
}
