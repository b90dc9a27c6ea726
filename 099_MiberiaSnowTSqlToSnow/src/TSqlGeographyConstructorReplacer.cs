/*
 * Base for replacers that turn T-SQL geography constructor calls into Snowflake function calls. A
 * subclass picks its calls through MethodSelectionKeys and builds the new expression with Call. It
 * then returns that expression through RememberConvertedConstructor, which sets the original
 * function node's migration status to pending and drops the function's name from the missing
 * objects. RewriteWkb turns a hex literal into a TO_BINARY call.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow;

public abstract class TSqlGeographyConstructorReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    protected const int Wgs84Srid = 4326;
    private const string HexFormat = "HEX";

    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    /// <summary>
    /// Both the plain and the bracketed spelling are keys, so POINT and [POINT] select the same
    /// replacer.
    /// </summary>
    protected static object[] MethodSelectionKeys(string methodName) =>
        [methodName, $"[{methodName}]"];

    protected static SqlExpr RememberConvertedConstructor(SqlFunctionExpr node, TSqlToSnowContext ctx, SqlExpr replacement)
    {
        // The status is set only when the original node is itself a function expression.
        if (ctx.OriginalNode is SqlFunctionExpr original)
        {
            AssessmentDecorations.SetMigrationStatus(original, ctx.ItemInstance, FunctionMigrationStatus.Pending);
        }

        var functionName = node.GetFunctionName();
        // Brackets are stripped first, so [Point] is removed from the missing objects as Point.
        CommonUtils.RemoveBrackets(ref functionName);
        TSqlMissingObjectNameRemover.RemoveFromMissingObjects(node, ctx, functionName);

        return replacement;
    }

    protected static bool TryGetIntegerSrid(SqlExpr expr, out int srid) =>
        TSqlGeographyScope.TryGetIntegerSrid(expr, out srid);

    protected static SqlExpr RewriteWkb(SqlExpr expr)
    {
        // Anything but literal text that starts with 0x and has at least one more character is
        // returned unchanged.
        if (expr is not SqlLiteralExpr { Literal: { Text: { } text } } || !text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) || text.Length <= 2)
        {
            return expr;
        }

        // For example, 0x0101 becomes TO_BINARY with 0101 and the HEX format.
        return Call("TO_BINARY", Sql.LiteralExpr(text.Substring(2)), Sql.LiteralExpr(HexFormat));
    }

    protected static SqlFunctionExpr Call(string functionName, params SqlExpr[] arguments) =>
        TSqlGeographyScope.Call(functionName, arguments);
}
