/*
 * Turns a T12 function call into a cast of the function's name to DATE or TIME. That cast then
 * goes through TdCastTransformationHelper for the usual cast conversion. The type choice reads
 * ctx.OriginalNode, not the node passed in. A name with no resolvable type adds a
 * missing-dependency issue to the result.
 */
using static Miberia.Snow.Common.FunctionArgumentUtils;
using static Miberia.T12Data.SymbolTable.TdTypeSolver;

namespace Miberia.Snow.T12ToSnow;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Constants;
using Miberia.T12Data.Sql;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;

public static class TdAmbiguousCastOrFunctionHelper
{

    public static SqlExpr ReplaceNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {

        var isMissingDependencies = IsMissingDependencies(node, ctx);
        var generatedCast = EmitSqlCastFromAmbiguousFunctionExpr(node, ctx);

        // A new helper is built on each call, sharing the context's EwiProcessor.
        var tdCastTransformationHelper = new TdCastTransformationHelper(ctx.EwiProcessor);
        var newNode = tdCastTransformationHelper.TransformTdCast(generatedCast, ctx);

        // When the name resolves to no type, the output is flagged as a missing dependency naming
        // the called function.
        if (isMissingDependencies)
        {
            ctx.EwiProcessor.AddEwiDecoration(newNode, ctx, Miberia.Snow.Issues.IssueName.MissingDependency, CommentPos.Above, $"'{node.GetFunctionName()}'");
        }

        return newNode;

    }

    #region Helpers

    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly TdEmit Td = TdEmit.Instance;
    private const string DateBuiltInFunction = "date";

    private static SqlDataType GetDataType(T12ToSnowReplacerContext ctx)
    {
        // These hard casts require OriginalNode to be a function call whose first argument wraps a
        // single name; any other shape throws InvalidCastException.
        var functionName = ((SqlSingleNameExpr)((SqlArgument)((SqlFunctionExpr)ctx.OriginalNode).ArgumentList.Arguments[0]).Expr).Name;

        // Only the name date, in any letter case, selects DATE; every other name, such as time,
        // yields TIME with null precision.
        var dateTimeType =
            functionName.Text.Equals(DateBuiltInFunction, StringComparison.OrdinalIgnoreCase) ?
                Sql.DateTimeType(Sql.Date()) :
                Sql.DateTimeType(Sql.Time(null));

        return dateTimeType;
    }

    private static TdCast EmitSqlCastFromAmbiguousFunctionExpr(SqlFunctionExpr functionExpr, T12ToSnowReplacerContext ctx)
    {
        var dateDataType = GetDataType(ctx);

        var castArgument = Td.CastArgument(Td.CastArgumentByType(dateDataType));
        // The called function's name becomes the cast operand, so for f(date) the result casts f
        // to DATE.
        var generatedCast = Td.Cast(functionExpr.Name, castArgument);
        return generatedCast;
    }

    private static bool IsMissingDependencies(SqlFunctionExpr node, T12ToSnowReplacerContext context)
    {
        if (context.OriginalNode is not SqlFunctionExpr)
        {
            return false;
        }

        // A null type from the solver means the name resolved to nothing, which ReplaceNode
        // reports as a missing dependency.
        var type = TdTypeSolver.Instance.GetType(node.Name, getSymbol: key => context.SymbolResolver.GetSymbol(key));
        if (type == null)
        {
            return true;
        }

        return false;
    }
    #endregion
}
