using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

/// <summary>
/// Converts a TSQL <c>WEEKDAY</c> call that is reached inside a user defined
/// function folding into an expression.
///
/// The emitted expression is the <c>DAYOFWEEK</c> of the argument taken as a
/// <c>DATE</c>, plus an <c>IFF</c> that adds 1 when the Sunday part is 0:
///
/// <code>dayofweek(argument::date) + IFF(sunday part = 0, 1, 0)</code>
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlWeekdayInFoldedUdfReplacer : TSqlWeekdayFunctionReplacer
{
    /// <summary>
    /// The high priority lets this replacer be chosen before the general weekday replacer whenever
    /// both apply.
    /// </summary>
    public override PriorityLevel SCPriority => (PriorityLevel)10000;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Only folded user defined functions qualify; any other context keeps the general weekday
        // conversion.
        if (context is not TSqlEmbeddedInFunctionContext tSqlContext)
            return false;

        var pattern = tSqlContext.FunctionPattern;
        if (pattern is null || !pattern.FoldsIntoExpression)
            return false;

        return base.IsApplicable(node, context);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        if (ctx.OriginalNode is SqlFunctionExpr original)
        {
            AssessmentDecorations.SetMigrationStatus(original, ctx.ItemInstance,
                Miberia.Snow.Assessment.FunctionMigrationStatus.Transformation);
        }

        // The second argument is taken as the date; a call with fewer than two arguments throws
        // here.
        var argument = node.ArgumentList.Arguments[1].ToRegularArgument().Expr;

        // Adds 1 to the day number only when the Sunday part is 0, otherwise adds 0.
        var ladder = TSqlFunctionCallBuilder.Call("IFF",
            Sql.Eql(SnowScriptUdfHelperInlineExpr.SundayPart(), Sql.SignedNumericLiteral(0)), Sql.SignedNumericLiteral(1),
            Sql.SignedNumericLiteral(0));

        var dayOfWeek =
            SnowScriptUdfHelperInlineExpr.DayOfWeek(
                SnowScriptUdfHelperInlineExpr.AsParameter(argument, SqlTypeAlias.DATE));

        // Emits dayofweek(argument::date) + IFF(...).
        return Sql.Plus(dayOfWeek, ladder);
    }
}
