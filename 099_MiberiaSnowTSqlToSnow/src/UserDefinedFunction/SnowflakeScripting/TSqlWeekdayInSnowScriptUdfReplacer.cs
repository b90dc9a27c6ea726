using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

/// <summary>
/// Claims a WEEKDAY call inside a Snowflake Scripting UDF whose date argument can be read more than once
/// and lowers it through the scripting helpers. Outranks <see cref="TSqlWeekdayFunctionReplacer"/> so it
/// runs first; the claim is gated by <see cref="SnowScriptUdfInlineArgument.IsReadTwiceSafe"/>.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlWeekdayInSnowScriptUdfReplacer : TSqlWeekdayFunctionReplacer
{
    /// <summary>
    /// Outranks <see cref="TSqlWeekdayFunctionReplacer"/>, which the visitor would otherwise dispatch
    /// first, so this helper lowering gets the first claim.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    /// <summary>
    /// Claims a call only inside a Snowflake Scripting UDF, when the base lowering applies and the date
    /// argument can be read more than once.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // The cheap context flag is tested first; the read-twice check only matters because the
        // CASE below reads the date argument twice.
        return context.IsUdfUseInSnowScriptUDF
            && base.IsApplicable(node, context)
            && SnowScriptUdfInlineArgument.IsReadTwiceSafe(node.GetArgumentAt<SqlArgument>(1)?.Expr);
    }

    /// <summary>
    /// Lowers the call into a <c>CASE</c> over the Sunday date part, reading the date argument through the
    /// scripting helper's parameter form: the day of week plus one when the Sunday part is zero, else the
    /// plain day of week. Falls back to the base lowering for an argument that cannot be read twice.
    /// </summary>
    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The same gate as IsApplicable is checked again, so a call that reaches here without it
        // keeps the base lowering and the argument is never read twice.
        if (!SnowScriptUdfInlineArgument.IsReadTwiceSafe(node.GetArgumentAt<SqlArgument>(1)?.Expr))
        {
            return base.NewNode(node, ctx);
        }

        // The mark is recorded only on the path that emits helper expressions; the fallback leaves
        // it unset.
        SnowScriptUdfHelperInlineExpr.MarkTransformed(ctx);
        var dateExpression = node.ArgumentList.Arguments[1].ToRegularArgument().Expr;

        // The CASE branches on the Sunday part, which is compared against 0.
        var sundayPart = SnowScriptUdfHelperInlineExpr.SundayPart();
        // Two separate helper nodes are built from the same argument, since a tree node is not
        // shared between branches.
        var shiftedDay = SnowScriptUdfHelperInlineExpr.DayOfWeek(SnowScriptUdfHelperInlineExpr.AsParameter(dateExpression, SqlTypeAlias.DATE));
        var plainDay = SnowScriptUdfHelperInlineExpr.DayOfWeek(SnowScriptUdfHelperInlineExpr.AsParameter(dateExpression, SqlTypeAlias.DATE));
        // For example, a day of week of 3 yields 4 when the Sunday part is 0 and stays 3
        // otherwise.
        List<SqlCaseOption> options =
        [
            Sql.CaseWhen(Sql.SignedNumericLiteral(0), Sql.Plus(shiftedDay, Sql.SignedNumericLiteral(1))),
            Sql.CaseElse(plainDay),
        ];
        return Sql.CaseExpr(sundayPart, Zenletia.Common.AST.Sequence.Create(options));
    }
}
