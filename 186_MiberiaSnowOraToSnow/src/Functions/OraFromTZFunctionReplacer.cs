using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// Rewrites FROM_TZ(ts, tz) as CONVERT_TIMEZONE(tz, ts). The two arguments are swapped because the
/// time zone comes first in the target function.
/// </summary>
public static class OraFromTZFunctionReplacer
{
    public static bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        // get the name of the function
        var name = node.GetFunctionName(NameFormat.WithoutSchema);
        return name.Equals("FROM_TZ", System.StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    ///     Converts FROM_TZ into CONVERT_TIMEZONE, mapping the time zone argument when a mapping is known.
    /// </summary>
    public static SqlFunctionExpr Replace(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        var sql = SqlEmit.Instance;

        // map the time zone argument
        var firstArgument = node.GetArgumentAt(1);
        var firstRegular = firstArgument.ToRegularArgument();
        // Only a literal zone can be mapped. The quotes are stripped before the lookup, and a zone
        // with no mapping, or a non-literal one, is passed through unchanged.
        if (firstRegular.Expr is SqlLiteralExpr tz && OraToSnowTransformationUtils.UtcMapping.TryGetValue(tz.Literal.Text.Trim('\''), out var value))
        {
            firstArgument = sql.Argument(sql.LiteralExpr(value));
        }

        // create convert_timezone function
        var noTz = SqlEmit.Instance.SingleNameExpr("CONVERT_TIMEZONE");
        var emitSql = SqlEmit.Instance;
        // The order is the time zone first and the timestamp second. This is the reverse of the
        // source call.
        var args = new List<SqlArgumentBase> { firstArgument, node.ArgumentList.Arguments.First };
        return emitSql.FunctionExpr(noTz, emitSql.ArgumentList(args));
    }
}
