using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Shared framework for <c>TRY_CONVERT(&lt;date-type&gt;, &lt;operand&gt;)</c> and
/// <c>TRY_CAST(&lt;operand&gt; AS &lt;date-type&gt;)</c>. Each converter returns a
/// Snowflake expression with matching semantics for its supported operand shape.
/// </summary>
public abstract class TSqlTryConvertCharacterToDateReplacerBase
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    /// <summary>The Snowflake format for packed YYYYMMDD dates.</summary>
    protected const string PackedDateFormat = "YYYYMMDD";

    /// <summary>Date produced by SQL Server when a blank string is converted to a date.</summary>
    protected const string BlankStringDate = "1900-01-01";

    /// <summary>
    /// Low priority lets more specific rewrites of TRY_CONVERT and TRY_CAST run ahead of these date
    /// rules.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    /// <summary>
    /// Both spellings share one applicability test, so every subclass sees the TRY_CONVERT and the
    /// TRY_CAST form alike.
    /// </summary>
    protected override object[] GetSelectionKeys() => ["TRY_CONVERT", "TRY_CAST"];

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // A null operand means the call is not a date conversion, and the subclass check is then
        // skipped.
        var sourceOperand = GetSourceOperand(node);
        return sourceOperand is not null && IsApplicableOperand(sourceOperand, context);
    }

    /// <summary>
    /// Decides whether the converted operand has a shape this converter can replace.
    /// </summary>
    protected abstract bool IsApplicableOperand(SqlExpr sourceOperand, TSqlToSnowContext context);

    /// <summary>Records the MigrationStatus marker consumed by the migration assessment.</summary>
    protected static void MarkTransformed(TSqlToSnowContext ctx)
    {
        // The status goes on the original node, because the node being replaced may already be a
        // rewritten copy; any other node type is left unmarked.
        if (ctx.OriginalNode is SqlFunctionExpr original)
            AssessmentDecorations.SetMigrationStatus(original, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
    }

    /// <summary>
    /// Returns the character expression being converted to a date, or <see langword="null"/>
    /// when the node is not a TRY_CONVERT(date)/TRY_CAST(date AS date) shape.
    /// </summary>
    protected static SqlExpr? GetSourceOperand(IAst original)
        => original is SqlFunctionExpr function
            ? GetSourceOperand(function)
            : null;

    /// <summary>
    /// Only two shapes match: TRY_CONVERT with exactly a type and a value, and TRY_CAST with one
    /// composite argument carrying exactly one AS type. A style argument, as in TRY_CONVERT(DATE,
    /// x, 112), gives three arguments and yields null.
    /// </summary>
    private static SqlExpr? GetSourceOperand(SqlFunctionExpr original)
    {
        var functionName = original.GetFunctionName(NameFormat.Default);
        var arguments = original.ArgumentList.Arguments;

        if (functionName.Equals("TRY_CONVERT", StringComparison.OrdinalIgnoreCase)
            && arguments.Count == 2
            && arguments.First is TSqlDataTypeArgument { DataType: { } convertDataType }
            && IsDateType(convertDataType)
            && arguments[1] is SqlArgument convertValue)
        {
            // Unwrapping the single inner expression lets a parenthesised operand such as (@d)
            // match the same way as @d.
            return convertValue.Expr.GetSingleInnerExpr();
        }

        if (functionName.Equals("TRY_CAST", StringComparison.OrdinalIgnoreCase)
            && arguments.Count == 1
            && arguments.First is SqlCompositeArgument { Argument.HasValue: true, PostArguments: { Count: 1 } postArguments } castExpr
            && postArguments.First is TSqlAsDataTypePostArgument { Type: { } castType }
            && IsDateType(castType)
            && castExpr.Argument.Value is SqlArgument argumentValue)
        {
            return argumentValue.Expr.GetSingleInnerExpr();
        }

        // Calls whose target is not DATE, such as DATETIME, fall through to here and are left to
        // other rules.
        return null;
    }

    /// <summary>
    /// Returns the expression being converted to a date, for both the TRY_CONVERT and the
    /// TRY_CAST shape.
    /// </summary>
    protected static SqlExpr? GetConvertedOperand(SqlFunctionExpr node)
        => (node.ArgumentList.Arguments.First switch
        {
            TSqlDataTypeArgument when node.ArgumentList.Arguments.Count == 2
                => node.ArgumentList.Arguments[1] as SqlArgument,
            SqlCompositeArgument { Argument.HasValue: true } castExpr
                => castExpr.Argument.Value as SqlArgument,
            _ => null
        })?.Expr;

    /// <summary>Literal text of the operand with surrounding spaces trimmed, or <see langword="null"/> when it is not a literal.</summary>
    protected static string? GetSpaceTrimmedLiteralText(SqlExpr? operand)
        => operand is not null && TSqlStringLiteral.TryGetValue(operand, out var rawText)
            ? rawText.Trim(' ')
            : null;

    /// <summary>
    /// Accepts the ANSI DATE node and the T-SQL DATE keyword node; other date-time types are not
    /// accepted.
    /// </summary>
    private static bool IsDateType(SqlDataType dataType)
        => dataType is SqlDateTimeType { DateTime: SqlDate or TSqlDateTimes { Value: SqlType.Date } };
}
