/*
 * Rewrites a parenthesized subtraction qualified by a year or month interval as a TIMESTAMPDIFF
 * between the operands, cast to the interval type of the original qualifier. The base class
 * supplies both operands. The qualifier's end field, or its start field when there is no end,
 * picks the difference unit. A two-field qualifier adds an inner cast to a single-field interval
 * of that end unit.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class SqlValueExpressionIntervalYearMonthToSnowflakeReplacer : SqlValueExpressionIntervalToSnowflakeBaseReplacer
{
    private readonly IMigrationDataService MigrationDataService;
    public override PriorityLevel SCPriority => PriorityLevel.High;
    
    protected override HashSet<IntervalField> SupportedFieldUnits => 
        new HashSet<IntervalField> 
        {
            IntervalField.Year,
            IntervalField.Month
        };

    [ImportingConstructor]
    public SqlValueExpressionIntervalYearMonthToSnowflakeReplacer([Import(AllowDefault = true)] IMigrationDataService migrationDataService)
        : base(migrationDataService)
    {
        MigrationDataService = migrationDataService;
    }

    protected override SqlExpr NewNode(SqlValueExpressionInterval node, ToSnowContext ctx, ref SqlValueExpressionIntervalToSnowflakeLocalContext localCtx)
    {
        (IntervalField start, IntervalField end) = ctx.IntervalQualifierAnalyzer.GetIntervalQualifierFields(node.IntervalQualifier);
        var castExpr = GetCastExpression(localCtx, ctx.IntervalLiteralGenerator, (start, end));
        return Sql.CastSpecification(Sql.CastOperand(castExpr), Sql.CastTargetType(Sql.IntervalType(node.IntervalQualifier)));
    }

    private SqlExpr GetCastExpression(SqlValueExpressionIntervalToSnowflakeLocalContext localCtx, SqlIntervalLiteralGenerator generator, (IntervalField Start, IntervalField End) units)
    {
        // The end field wins when present. For example, YEAR TO MONTH counts months, while YEAR
        // alone counts years.
        IntervalField diffUnit = units.End == IntervalField.None ? units.Start : units.End;
        // The operands are swapped: for (a - b) the call is TIMESTAMPDIFF(unit, b, a), so the
        // count has the same sign as a - b.
        var diffFunction = CreateTimestampDiff(localCtx.RightValue, localCtx.LeftValue, diffUnit);
        if (units.End == IntervalField.None)
        {
            return diffFunction;
        } 

        return WrapDiffWithCast(diffFunction, units.End, generator);
    }

    private SqlExpr WrapDiffWithCast(SqlExpr diffFunction, IntervalField unit, SqlIntervalLiteralGenerator generator)
    {
        var intervalQualifier = generator.GetIntervalQualifier(unit, IntervalField.None);
        var targetType = Sql.CastTargetType(Sql.IntervalType(intervalQualifier));
        var castOperand = Sql.CastOperand(diffFunction);
        return Sql.CastSpecification(castOperand, targetType);
    }

    /// <summary>
    /// The unit argument is the enum name uppercased and passed as a bare identifier, so Month
    /// becomes MONTH.
    /// </summary>
    private SqlExpr CreateTimestampDiff(SqlExpr firstOperand, SqlExpr secondOperand, IntervalField unit)
    {
        var arguments = new List<SqlArgumentBase>
        {
            Sql.Argument(Sql.SingleNameExpr((SqlIdent)unit.ToString().ToUpper())),
            Sql.Argument(firstOperand),
            Sql.Argument(secondOperand)
        };
        return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"TIMESTAMPDIFF"), Sql.ArgumentList(arguments));
    }
}
