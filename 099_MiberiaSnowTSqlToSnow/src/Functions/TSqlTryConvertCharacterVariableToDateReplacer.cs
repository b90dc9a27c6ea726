/*
 * Rewrites a date-typed TRY_CONVERT or TRY_CAST whose operand is a character or Unicode variable
 * into a Snowflake CASE expression that picks a conversion at runtime. The base class finds the
 * operand and checks the date target. This class limits the rewrite to typed variables and builds
 * the CASE. Its branches are tested in order, so blank values and eight-digit values are handled
 * before the general TRY_CAST fallback.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;
namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replaces TRY_CONVERT(&lt;date-type&gt;, &lt;char-typed-variable&gt;) and its equivalent
/// TRY_CAST(&lt;operand&gt; AS &lt;date-type&gt;) with a CASE expression that dispatches
/// at runtime on the shape of the value:
///
///   * NULL → NULL.
///   * blank after trimming spaces and tabs → 1900-01-01 (the SQL Server result for an empty string).
///   * eight digits after trimming → TRY_TO_DATE(TRIM(value), 'YYYYMMDD').
///   * otherwise → TRY_CAST(value AS DATE).
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTryConvertCharacterVariableToDateReplacer : TSqlTryConvertCharacterToDateReplacerBase
{
    /// <summary>
    /// Anchored at both ends, so only a value of exactly eight digits matches; a value with
    /// separators or other characters falls through to TRY_CAST.
    /// </summary>
    private const string PackedDatePattern = "^[0-9]{8}$";
    private const string NullLiteral = "NULL";

    /// <summary>
    /// Only variables whose type the symbol resolver can find qualify; an unresolved type gives
    /// null, and the call is left alone.
    /// </summary>
    protected override bool IsApplicableOperand(SqlExpr sourceOperand, TSqlToSnowContext context)
        => sourceOperand is TSqlAtNameExpr
            && TSqlTypeSolver.Instance
                .GetType(sourceOperand, key => context.SymbolResolver.GetSymbol(key), null, true) is { } variableType
            && (variableType.Value.IsCharacter() || variableType.Value.IsUnicode());

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var operand = GetConvertedOperand(node);
        // Without an operand nothing is rewritten and no migration status is recorded.
        if (operand == null)
            return node;
        MarkTransformed(ctx);

        return Sql.CaseExpr(
            null,
            new SqlCaseOption[]
            {
                Sql.CaseWhen(Sql.NullPredicate(operand, Sql.NullPredicateIsNotNull()), Sql.LiteralExpr(Sql.Literal(NullLiteral, LiteralKind.Null))),
                Sql.CaseWhen(Sql.Eql(Trim(operand), Sql.LiteralExpr(string.Empty)), TSqlFunctionCallBuilder.Call("TO_DATE", Sql.LiteralExpr(BlankStringDate))),
                Sql.CaseWhen(
                    TSqlFunctionCallBuilder.Call("REGEXP_LIKE", Trim(operand), Sql.LiteralExpr(PackedDatePattern)),
                    TSqlFunctionCallBuilder.Call("TRY_TO_DATE", Trim(operand), Sql.LiteralExpr(PackedDateFormat))),
                Sql.CaseElse(SfEmit.Instance.TryCastFunction(Sql.Argument(operand), Sql.DateTimeType(Sql.Date())))
            });
    }

    /// <summary>
    /// Builds TRIM(value, ' ' || CHAR(9)), which strips spaces and tabs from both ends before the
    /// blank check and the digit check.
    /// </summary>
    private static SqlExpr Trim(SqlExpr value)
    {
        var space = Sql.LiteralExpr(" ");
        var tab = TSqlFunctionCallBuilder.Call("CHAR", Sql.LiteralExpr(9));
        var charactersToTrim = Sql.Concatenation(space, tab);

        return TSqlFunctionCallBuilder.Call(
            "TRIM",
            value,
            charactersToTrim);
    }
}
