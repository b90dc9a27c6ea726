/*
 * Shared applicability test for replacers of a parenthesized subtraction that carries an interval
 * qualifier. The node is accepted only when three conditions hold: the interval data type is
 * enabled, the first expression inside the parentheses is a subtraction, and the qualifier's start
 * field is in the subclass's supported set. It then stores both operands and their types in the
 * local context that each subclass's NewNode receives. The types are resolved through the type
 * solver, with symbols looked up by the symbol resolver.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow;

public abstract class SqlValueExpressionIntervalToSnowflakeBaseReplacer : SingleReplaceAstDelegate<SqlValueExpressionInterval, SqlExpr, ToSnowContext, SqlValueExpressionIntervalToSnowflakeLocalContext>
{
    private readonly IMigrationDataService MigrationDataService;

    protected abstract HashSet<IntervalField> SupportedFieldUnits { get; }
    public override PriorityLevel SCPriority => PriorityLevel.High;

    [ImportingConstructor]
    protected SqlValueExpressionIntervalToSnowflakeBaseReplacer([Import(AllowDefault = true)] IMigrationDataService migrationDataService)
    {
        MigrationDataService = migrationDataService;
    }

    protected override bool IsApplicable(SqlValueExpressionInterval node, ToSnowContext context, out SqlValueExpressionIntervalToSnowflakeLocalContext localCtx)
    {
        // Assigned before any early return, because the out parameter must be set on every path,
        // including the rejected ones.
        localCtx = new();
        if (!MigrationDataService.UseIntervalDatatype
            || (node.ValueExpressionPrimary as SqlParenthesizedExpr)?.Expr[0] is not SqlMinus minusExpr)
        {
            return false;
        }

        (IntervalField start, IntervalField _) = context.IntervalQualifierAnalyzer.GetIntervalQualifierFields(node.IntervalQualifier);
        if (!SupportedFieldUnits.Contains(start))
        {
            return false;
        }

        localCtx.LeftValue = minusExpr.Left;
        localCtx.RightValue = minusExpr.Right;
        localCtx.LeftValueType = context.TypeSolver.GetType(localCtx.LeftValue, key => context.SymbolResolver.GetSymbol(key))?.Value;
        localCtx.RightValueType = context.TypeSolver.GetType(localCtx.RightValue, key => context.SymbolResolver.GetSymbol(key))?.Value;
        return true;
    }
}
