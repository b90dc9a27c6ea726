/*
 * Rewrites TO_CHAR(x, 'YYYY-MM-DD HH24:00:00') into TO_VARCHAR(DATE_TRUNC('hour', x), 'YYYY-MM-DD
 * HH24:MI:SS'). IsApplicable requires two arguments, the exact hour-bucket format, and a first
 * argument that is either a listed datetime type or of unresolved type and neither an interval
 * literal nor a unary plus. NewNode moves the original first argument into the DATE_TRUNC call, so
 * the hour bucketing that the literal zeros produced is done by truncation instead.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

/// <summary>RS's to_char(x, 'YYYY-MM-DD HH24:00:00') hour truncation -> Snowflake DATE_TRUNC with a YYYY-MM-DD HH24:MI:SS output format.</summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSToCharHourTruncationReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
{
    private const int ArgumentsListSize = 2;

    // Datetime types whose to_char with the hour bucket format is rewritten.
    private static readonly HashSet<SqlType> DatetimeTypes =
    [
        SqlType.Timestamp,
        SqlType.Timestamptz,
        SqlType.Timestamp_LTZ,
        SqlType.Datetime,
    ];

    private const string HourBucketFormat = "YYYY-MM-DD HH24:00:00";

    private const string SnowflakeHourFormat = "YYYY-MM-DD HH24:MI:SS";
    private const string HourDatePart = "hour";

    protected override object SelectionKey => "TO_CHAR";

    public override PriorityLevel SCPriority { get { return PriorityLevel.High; } }

    protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
    {
        if (node.ArgumentList.Arguments.Count != ArgumentsListSize)
            return false;
        if (node.ArgumentList.Arguments[0] is not SqlArgument { Expr: { } expression })
            return false;
        // The format must match exactly with ordinal comparison, so a lowercase 'yyyy-mm-dd
        // hh24:00:00' is not rewritten.
        if (!string.Equals(PgToCharUtils.GetLiteralExpr(node), HourBucketFormat, StringComparison.Ordinal))
            return false;

        return IsDatetimeOrUntypedArgument(expression, context);
    }

    private static bool IsDatetimeOrUntypedArgument(SqlExpr argument, RSToSnowContext context)
    {
        SqlSymbolType? type = context.TypeSolver.GetType(argument, key => context.SymbolResolver.GetSymbol(key));
        // Resolved types must be in DatetimeTypes, so DATE is excluded. When the type cannot be
        // resolved, the argument is accepted unless it is an interval literal or a unary plus.
        return type is null
            ? argument is not (SqlIntervalLiteral or SqlPositive)
            : DatetimeTypes.Contains(type.Value);
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
    {
        // Truncating to the hour zeroes minutes and seconds, so the MI:SS output prints 00:00; for
        // example, 14:37:12 becomes 14:00:00.
        SqlFunctionExpr dateTruncFunction = Sql.FunctionExpr(
            Sql.SingleNameExpr("DATE_TRUNC"),
            Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(Sql.LiteralExpr(HourDatePart)), node.ArgumentList.Arguments[0] }));

        return node.Copy(
            Sql.SingleNameExpr("TO_VARCHAR"),
            Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(dateTruncFunction), Sql.Argument(Sql.LiteralExpr(SnowflakeHourFormat)) }),
            ctx);
    }
}
