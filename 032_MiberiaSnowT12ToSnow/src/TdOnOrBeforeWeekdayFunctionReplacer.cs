  /*
   * Abstract base for replacers that turn an on-or-before-weekday call into PREVIOUS_DAY applied
   * to the following day, with each subclass supplying the day name. Applicability adds argument
   * checks on top of the base selection. There must be one or two arguments, an optional second
   * argument must be a string literal naming a system calendar, and the first argument must be a
   * date operand. The checks read the original node when the context has one. The rewrite records
   * a Transformation status and builds PREVIOUS_DAY(DATEADD(DAY, 1, date), 'day'), dropping the
   * calendar argument. Moving the date forward one day lets the date itself qualify when it
   * already falls on the target weekday.
   */
  using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Base replacer for calls that return a given weekday on or before a date, with an
/// optional system calendar name. Rewrites them to PREVIOUS_DAY applied to the day
/// after the date; calls with any other calendar are left alone.
/// </summary>
public abstract class TdOnOrBeforeWeekdayFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    /// <summary>
    /// The comparer ignores case, so 'iso' or 'Teradata' literals match.
    /// </summary>
    private static readonly HashSet<string> SystemCalendarNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "ISO",
        "COMPATIBLE",
        "TERADATA"
    };

    protected abstract string SnowflakeDayName { get; }

    public override PriorityLevel SCPriority => PriorityLevel.TEN_PLUS;

    protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
    {
        // The argument checks run only after the base class has accepted the node.
        if (base.IsApplicable(node, context))
        {
            return HasDateOperand(node, context);
        }

        return false;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        if (ctx.OriginalNode is SqlFunctionExpr functionExpr)
        {
            AssessmentDecorations.SetMigrationStatus(functionExpr, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        }

        // The call's first argument node is reused as-is inside DATEADD, and a second (calendar)
        // argument is not carried over.
        SqlFunctionExpr firstOperand = Sql.FunctionExpr(Sql.SingleNameExpr("DATEADD"), Sql.ArgumentList(new List<SqlArgumentBase>
        {
            Sql.Argument(Sql.SingleNameExpr("DAY"), null),
            Sql.Argument(Sql.LiteralExpr(1), null),
            node.ArgumentList.Arguments.First
        }));
        return node.Copy(Sql.SingleNameExpr("PREVIOUS_DAY"), Sql.ArgumentList(new List<SqlArgumentBase>
        {
            Sql.Argument(firstOperand, null),
            Sql.Argument(Sql.LiteralExpr(SnowflakeDayName), null)
        }), ctx);
    }

    private static bool HasDateOperand(SqlFunctionExpr transformed, T12ToSnowReplacerContext ctx)
    {
        // The original node's arguments are preferred because earlier replacers may have changed
        // the transformed node's arguments.
        Sequence<SqlArgumentBase, SqlComma> arguments = ((ctx.OriginalNode as SqlFunctionExpr) ?? transformed).ArgumentList.Arguments;
        // Calls with no arguments, or with three or more, are rejected.
        if (arguments.Count != 1 && arguments.Count != 2)
        {
            return false;
        }

        // A call such as f(d, 'ISO') passes this check, while f(d, 'MYCAL') or a non-literal
        // calendar rejects the whole call.
        if (arguments.Count == 2 && !IsSystemCalendarName(FunctionArgumentUtils.GetExpression(arguments[1])))
        {
            return false;
        }

        // A first argument that is not a plain SqlArgument is rejected without checking its type.
        if (arguments.First is SqlArgument sqlArgument)
        {
            return TdDateOperandChecker.IsDateOperand(sqlArgument.Expr, ctx);
        }

        return false;
    }

    private static bool IsSystemCalendarName(SqlExpr calendar)
    {
        // Only string literals are compared, and the quotes are removed first, so a column
        // reference or a numeric literal returns false.
        if (calendar is SqlLiteralExpr sqlLiteralExpr && TdColumnFormatHelper.IsStringLiteral(sqlLiteralExpr))
        {
            return SystemCalendarNames.Contains(sqlLiteralExpr.GetUnquotedLiteral());
        }

        return false;
    }
}
