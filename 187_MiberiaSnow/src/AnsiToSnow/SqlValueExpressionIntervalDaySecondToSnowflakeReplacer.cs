/*
 * Handles a parenthesized subtraction followed by an interval qualifier whose start field is a
 * day, hour, minute or second. The base class checks the node and fills the local context with
 * both operands and their resolved types. NewNode then rebuilds the subtraction, widening a DATE
 * or TIME operand to a timestamp with TIMESTAMP_NTZ_FROM_PARTS, and keeps the original qualifier
 * on the result.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class SqlValueExpressionIntervalDaySecondToSnowflakeReplacer : SqlValueExpressionIntervalToSnowflakeBaseReplacer
{
    private readonly IMigrationDataService MigrationDataService;
    public override PriorityLevel SCPriority => PriorityLevel.High;
    
    /// <summary>
    /// The base class checks only the qualifier's start field against this set, so DAY TO SECOND
    /// and HOUR TO MINUTE both qualify; a new set is built on every read.
    /// </summary>
    protected override HashSet<IntervalField> SupportedFieldUnits => 
        new HashSet<IntervalField> 
        {
            IntervalField.Day,
            IntervalField.Hour,
            IntervalField.Minute,
            IntervalField.Second
        };

    [ImportingConstructor]
    public SqlValueExpressionIntervalDaySecondToSnowflakeReplacer([Import(AllowDefault = true)] IMigrationDataService migrationDataService)
        : base(migrationDataService)
    {
        MigrationDataService = migrationDataService;
    }

    protected override SqlExpr NewNode(SqlValueExpressionInterval node, ToSnowContext ctx, ref SqlValueExpressionIntervalToSnowflakeLocalContext localCtx)
    {
        return Sf.ValueExpressionInterval(GetNewMinusExpression(localCtx), node.IntervalQualifier);
    }

    private SqlExpr GetNewMinusExpression(SqlValueExpressionIntervalToSnowflakeLocalContext localCtx)
    {
        var leftExpr = GetOperandAsTimestamp(localCtx.LeftValue, localCtx.LeftValueType);
        var rightExpr = GetOperandAsTimestamp(localCtx.RightValue, localCtx.RightValueType);
        return Sql.Minus(leftExpr, rightExpr);
    }

    private SqlExpr GetOperandAsTimestamp(SqlExpr operand, SqlType? operandType)
    {
        // An unresolved type is null and falls to the default arm, leaving the operand unchanged.
        // For example, a DATE column d becomes TIMESTAMP_NTZ_FROM_PARTS(d, '00:00:00').
        return operandType switch
        {
            SqlType.Date => GetTimestampFromParts(operand, DefaultTime),
            SqlType.Time => GetTimestampFromParts(DefaultDate, operand),
            _ => operand
        };
    }

    private SqlExpr GetTimestampFromParts(SqlExpr dateExpr, SqlExpr timeExpr)
    {
        List<SqlArgumentBase> arguments = 
            new List<SqlArgumentBase> {
                Sql.Argument(dateExpr),
                Sql.Argument(timeExpr)
            };
        return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"TIMESTAMP_NTZ_FROM_PARTS"), Sql.ArgumentList(arguments));
    }

    /// <summary>
    /// Filler parts: a DATE operand is taken at midnight, and a TIME operand is placed on this
    /// date.
    /// </summary>
    private static readonly SqlExpr DefaultDate = Sql.LiteralExpr("2000-01-01");
    private static readonly SqlExpr DefaultTime = Sql.LiteralExpr("00:00:00");
}
