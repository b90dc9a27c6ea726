using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.SymbolTable;
using StringComparison = System.StringComparison;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Truncates a non-integral numeric operand of an explicitly integer-typed
/// <c>CAST</c> so Snowflake keeps SQL Server's cast result.
/// </summary>
/// <remarks>
/// SQL Server truncates a <c>DECIMAL</c>, <c>FLOAT</c>, or <c>MONEY</c> operand toward zero when it is
/// converted to an integer <c>CAST</c> target, where Snowflake rounds to nearest.
/// <c>CAST(10.987 AS SMALLINT)</c> converts to <c>10</c> on SQL Server and to <c>11</c> once translated.
/// Wrapping the operand as <c>TRUNC(operand)</c> reproduces SQL Server.
///
/// <para>
/// An operand whose type cannot be resolved, or whose value may not be computed as SQL Server computes
/// it, is left untouched and an issue is attached on the cast instead. <c>NULL</c> operands, operands
/// whose type carries no fraction, and hexadecimal literals are left untouched without an issue.
/// </para>
/// </remarks>
public static class TSqlIntegerCastTruncator
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>Integer cast targets.</summary>
    private static readonly HashSet<SqlType> IntegerTargetTypes = [SqlType.Bigint, SqlType.Int, SqlType.Integer, SqlType.Smallint, SqlType.Tinyint];

    /// <summary>
    /// Operand types that can hold a fraction; a DECIMAL or NUMERIC with an explicit scale of 0 is
    /// excluded later by HasFraction.
    /// </summary>
    private static readonly HashSet<SqlType> TruncatedOperandTypes = [SqlType.Decimal, SqlType.Money, SqlType.SmallMoney, SqlType.Double, SqlType.Real, SqlType.Float, SqlType.Numeric, SqlType.Number, SqlType.DoublePrecision];

    /// <summary>
    /// Reads the original <c>CAST</c> when its target is an explicit data type and its operand is an
    /// expression.
    /// </summary>
    /// <param name="ctx">The conversion context.</param>
    /// <param name="source">Receives the cast source when the original was such a cast.</param>
    /// <param name="targetType">Receives the target type when the original was such a cast.</param>
    /// <returns><see langword="true"/> when the original node is such a cast.</returns>
    public static bool TryGetOriginalCast(TSqlToSnowContext ctx, [NotNullWhen(true)] out SqlExpr? source,
        [NotNullWhen(true)] out ISqlDataType? targetType)
    {
        // The outs are cleared first so a false return never leaves a stale source or target
        // behind.
        source = null;
        targetType = null;
        // Only a cast to an explicit data type whose operand is an expression qualifies; any other
        // target or operand form returns false.
        if (ctx.GetOriginalNode() is not SqlCastSpecification { Target: SqlCastTargetType { TypeTarget: { } type } } cast
            || cast.CastOperand is not { Operand.HasValue1: true, Operand.Value1: var expr })
        {
            return false;
        }

        source = expr;
        targetType = type;
        return true;
    }

    /// <summary>
    /// Wraps the cast operand in <c>TRUNC</c> when it is a non-integral numeric value, attaching an issue
    /// instead when the truncation cannot be applied safely.
    /// </summary>
    /// <param name="cast">The converted cast whose operand is examined.</param>
    /// <param name="source">The original cast source, used to resolve the operand type.</param>
    /// <param name="targetType">The cast target type.</param>
    /// <param name="ctx">The conversion context.</param>
    /// <param name="ewiProcessor">The EWI processor; the marker is attached as a decoration on the cast.</param>
    /// <returns>The cast, with its operand wrapped when truncation applies.</returns>
    public static SqlCastSpecification TruncateOperand(SqlCastSpecification cast, SqlExpr source, ISqlDataType targetType, TSqlToSnowContext ctx, IEwiProcessor ewiProcessor)
    {
        // An operand that is not an expression has nothing to truncate, so the cast is returned as
        // is.
        if (cast.CastOperand.Operand is not { HasValue1: true, Value1: var operand })
        {
            return cast;
        }

        var truncated = RenderOperand(operand, source, targetType, ctx, out var marker);
        // A marker means the operand was left intact; the issue is attached to the cast instead of
        // rewriting it.
        if (marker is { } issue)
        {
            ewiProcessor.AddEwiDecoration(cast, ctx, issue);
            return cast;
        }

        // The cast is copied only when RenderOperand built a new node; the same reference means no
        // change, so the original cast is kept.
        return ReferenceEquals(truncated, operand) ? cast : cast.Copy(cast.CastOperand.Copy(truncated, ctx), null, ctx);
    }

    /// <summary>
    /// Computes the operand of an integer cast, truncated when it is a numeric value with a fraction.
    /// </summary>
    /// <param name="converted">The cast operand as converted, to be wrapped.</param>
    /// <param name="source">The original cast source, used to resolve the operand type.</param>
    /// <param name="targetType">The cast target type.</param>
    /// <param name="ctx">The conversion context.</param>
    /// <param name="marker">
    /// Receives <see cref="IssueName.IntegerCastOperandTypeNotResolved"/> when the operand type could not
    /// be resolved, or <see cref="IssueName.IntegerCastFractionHandlingNotApplied"/> when the operand may
    /// not be computed as SQL Server computes it. The operand then stays intact.
    /// </param>
    /// <returns>
    /// The operand unchanged when truncation does not apply, or <c>TRUNC(operand)</c> when it does.
    /// </returns>
    public static SqlExpr RenderOperand(SqlExpr converted, SqlExpr source, ISqlDataType targetType,
        TSqlToSnowContext ctx, out IssueName? marker)
    {
        marker = null;
        // A NULL source, a non-Transact source language or a non-integer target never needs
        // truncation and gets no issue.
        if (source is null || source.IsNullExpression() || !string.Equals(ctx.SourceLanguage, "Transact", StringComparison.OrdinalIgnoreCase) || !IsIntegerTarget(targetType))
        {
            return converted;
        }

        // Column types are resolved through derived columns too, so an operand read from a
        // subquery column can still be typed.
        var symbolResolver = TSqlDerivedColumnSymbolResolver.Create(ctx, TSqlTypeSolver.Instance, true);
        var columnType = TSqlTypeSolver.Instance.GetType(source, symbolResolver, null, true);
        // A null type yields no marker, unlike SqlType.Unknown, which is reported as unresolved.
        if (columnType is null)
        {
            return converted;
        }

        if (columnType.Value is SqlType.UnknownType)
        {
            marker = IssueName.IntegerCastOperandTypeNotResolved;
            return converted;
        }

        // A hexadecimal literal is skipped even when its type reads as fractional, since its value
        // is a string of hex digits and not a number.
        if (!HasFraction(columnType) || IsBinaryLiteral(source))
        {
            return converted;
        }

        // When the operand value may differ from SQL Server's, wrapping it in TRUNC would not
        // reproduce the result, so an issue is raised instead.
        if (!TSqlIntegerCastOperandProvenance.ComputesAsSqlServer(source, ctx, symbolResolver))
        {
            marker = IssueName.IntegerCastFractionHandlingNotApplied;
            return converted;
        }

        // For example, CAST(10.987 AS SMALLINT) becomes CAST(TRUNC(10.987) AS SMALLINT), which
        // gives 10 as SQL Server does.
        List<SqlArgumentBase> arguments = [Sql.Argument(converted)];
        return Sql.FunctionExpr(Sql.SingleNameExpr("TRUNC"), Sql.ArgumentList(arguments));
    }

    /// <summary>True when the converted column type is a numeric value that can carry a fraction.</summary>
    private static bool HasFraction(SqlSymbolType type)
        => TruncatedOperandTypes.Contains(type.Value) && type.Size is not { HasScale: true, Scale: 0 };

    /// <summary>
    /// True when the source is a hexadecimal literal, whose value is a hexadecimal string rather than a
    /// number.
    /// </summary>
    private static bool IsBinaryLiteral(SqlExpr source)
        => TSqlSessionOptionRewriteAdmission.Unparenthesize(source) is SqlLiteralExpr literal
            && TSqlHexIntegerLiteral.IsHexLiteral(literal);

    /// <summary>True when the cast target is an explicit integer type.</summary>
    private static bool IsIntegerTarget(ISqlDataType? targetType)
        => targetType is not null && TSqlTypeAnalyzer.Instance.CreateType(targetType) is { Value: var value } && IntegerTargetTypes.Contains(value);
}
