/*
 * Rewrites the operands of a T-SQL bitwise operation on binary or varbinary values so that
 * Snowflake computes with integers. ConvertOperation passes each side through ConvertOperand and
 * can turn a side into a bit digit. It then builds a two-argument call to the named function and
 * attaches each distinct issue to that call. ConvertOperand accepts only a single-byte read of the
 * form SUBSTRING(value, start, 1), in both the T-SQL and the converted form, with a start it
 * considers stable. It wraps that read in ToByteInteger. When the start is not a positive integer
 * literal, it first guards the read with a CASE on the start.
 */
using System;
using System.Globalization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using System.Linq;
using static Miberia.Snow.Issues.IssueName;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Conversion of T-SQL operators'  operands for bitwise operators.
/// </summary>
public static class TSqlBinaryBitwiseOperand
{
    /// <summary>
    /// Shared emitter used to build every Snowflake node created here.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    /// <summary>
    /// Format model passed to TO_NUMBER, and the literal concatenated before the HEX_ENCODE output
    /// in ToByteInteger.
    /// </summary>
    private const string HexIntegerFormat = "XXX";
    private const string HexPrefix = "0";
    /// <summary>
    /// Compared to the length literal's raw text, so a length written as "1.0" or "01" is not
    /// treated as a single-byte read.
    /// </summary>
    private const string OneByteLength = "1";
    private const int SubstringArgumentCount = 3;

    /// <summary>
    /// Converts a binary T-SQL operand that reads a single byte into a Snowflake integer expression.
    /// </summary>
    /// <param name="originalOperand">The original operand in T-SQL.</param>
    /// <param name="convertedOperand">The already converted operand.</param>
    /// <param name="context">The migration context.</param>
    /// <param name="issue">The issue found while converting the operand, if any.</param>
    /// <returns>The migrated code of this operand.</returns>
    public static SqlExpr ConvertOperand(
        SqlExpr originalOperand,
        SqlExpr convertedOperand,
        TSqlToSnowContext context,
        out IssueName? issue)
    {
        // A non-binary operand passes through unchanged and reports no issue.
        issue = null;
        if (!IsBinary(originalOperand, context))
        {
            return convertedOperand;
        }

        // A binary operand that is not a one-byte SUBSTRING is returned as converted, and the
        // caller decorates the operation with the issue.
        if (!TryReadSingleByte(originalOperand, out var substring))
        {
            issue = BinaryBitwiseOperandNotConverted;
            return convertedOperand;
        }

        // The converted operand must still be a one-byte SUBSTRING, because its start and value
        // arguments are reused below.
        if (!TryReadSingleByte(convertedOperand, out var convertedSubstring))
        {
            issue = BinaryBitwiseByteReadNotConverted;
            return convertedOperand;
        }

        // Argument index 1 is the start position, which is safe to read because TryReadSingleByte
        // has required exactly three regular arguments.
        var start = substring.ArgumentList.Arguments[1].ToRegularArgument().Expr;
        var convertedStart = convertedSubstring.ArgumentList.Arguments[1].ToRegularArgument().Expr;
        // Both starts must be plain literals, names or parameters, since the converted start is
        // placed a second time in the CASE condition below.
        if (!IsStableSourceStart(start, context)
            || !IsStableConvertedStart(convertedStart, start))
        {
            issue = BinaryBitwiseByteReadNotConverted;
            return convertedOperand;
        }

        // With a literal start such as 3, the read cannot fall before position 1, so no guard is
        // needed; a literal 0 or -1 takes the CASE path.
        if (TryReadIntegerLiteral(start, out var offset) && offset > 0)
        {
            return ToByteInteger(convertedOperand);
        }

        var value = convertedSubstring.ArgumentList.Arguments[0].ToRegularArgument().Expr;
        var arguments = convertedSubstring.ArgumentList;
        // Builds SUBSTRING(value, 1, 0) as a copy of the converted call's arguments, so the copy
        // keeps that call's other properties.
        var left = arguments.Copy(
        [
            Sql.Argument(value),
            Sql.Argument(Sql.LiteralExpr((SqlLiteral)1)),
            Sql.Argument(Sql.LiteralExpr((SqlLiteral)0))
        ], context);
        var bytes = convertedSubstring.Copy(argumentList: left, trackerTokenSource: context);
        // The result is CASE WHEN start < 1 THEN SUBSTRING(value, 1, 0) ELSE the original read
        // END, so a start below 1 reads zero bytes. A null start still falls to ELSE.
        var expression = Sql.CaseExpr(null,
        [
            Sql.CaseWhen(
                Sql.Lt(convertedStart, Sql.LiteralExpr((SqlLiteral)1)),
                bytes),
            Sql.CaseElse(convertedOperand)
        ]);

        return ToByteInteger(expression);
    }

    public static bool IsBinary(SqlExpr originalOperand, TSqlToSnowContext context)
    {
        // The operand's type comes from the type solver, with names resolved through the symbol
        // resolver; an unresolved type counts as not binary.
        var type = context.TypeSolver.GetType(
            originalOperand,
            key => context.SymbolResolver.GetSymbol(key))?.Value;

        return type is not null && TSqlBinaryTypeUtils.IsBinaryOrVarbinary(type.Value);
    }

    public static bool IsSingleByte(SqlExpr originalOperand) =>
        TryReadSingleByte(originalOperand, out _);

    /// <summary>
    /// Matches a three-argument SUBSTRING call in any letter case whose arguments are all regular
    /// and whose length literal's text is exactly "1". On failure the out value is null and must
    /// not be used.
    /// </summary>
    private static bool TryReadSingleByte(SqlExpr operand, out SqlFunctionExpr substring)
    {
        if (operand.GetExpr() is SqlFunctionExpr candidate
            && string.Equals(candidate.GetFunctionName(NameFormat.Exact), "SUBSTRING", StringComparison.OrdinalIgnoreCase)
            && candidate.ArgumentList.Arguments.Count == SubstringArgumentCount
            && candidate.ArgumentList.Arguments.All(
                argument => argument.ToRegularArgument() is not null)
            && candidate.ArgumentList.Arguments.Last().ToRegularArgument().Expr.GetExpr()
                    is SqlLiteralExpr { Literal.Kind: LiteralKind.Integer or LiteralKind.Float or LiteralKind.Money } literal
            && literal.Literal.Text == OneByteLength)
        {
            substring = candidate;
            return true;
        }

        substring = null!;
        return false;
    }

    /// <summary>
    /// A start is stable when it is a null or integer literal, a local variable or parameter, or a
    /// plain column name. A non-literal start must also resolve to a bool or integer type; an
    /// unknown type fails.
    /// </summary>
    private static bool IsStableSourceStart(SqlExpr start, TSqlToSnowContext context)
    {
        start = start.GetExpr();
        if (IsNullLiteral(start) || TryReadIntegerLiteral(start, out _))
        {
            return true;
        }

        var type = context.TypeSolver.GetType(
            start,
            key => context.SymbolResolver.GetSymbol(key))?.Value;

        if (type is not
            (SqlType.Bool or SqlType.Int or SqlType.Bigint or SqlType.Smallint or SqlType.Tinyint))
        {
            return false;
        }

        if (start is TSqlAtNameExpr atName)
        {
            return SymbolUtils.IsLocalOrParameterSymbol(atName, context.SymbolResolver);
        }

        return IsPlainName(start)
            && start is ISqlName name
            && context.SymbolResolver.GetSymbol<IColumnSymbol>(name.GetName(NameFormat.Exact)) is not null;
    }

    /// <summary>
    /// Accepts a null or integer literal, a plain name, or a host parameter whose identifier is a
    /// plain name. An at-name is accepted only when the source start was also an at-name.
    /// </summary>
    private static bool IsStableConvertedStart(SqlExpr start, SqlExpr originalStart)
    {
        start = start.GetExpr();
        if (IsNullLiteral(start) || TryReadIntegerLiteral(start, out _) || IsPlainName(start))
        {
            return true;
        }

        if (start is SqlHostParameterName parameter)
        {
            start = parameter.Identifier.GetExpr();
            if (IsPlainName(start))
            {
                return true;
            }
        }

        return start is TSqlAtNameExpr && originalStart.GetExpr() is TSqlAtNameExpr;
    }

    private static bool IsPlainName(SqlExpr expression) =>
        expression is SqlSingleNameExpr or SqlQualifiedNameExprBase;

    private static bool IsNullLiteral(SqlExpr expression) =>
        expression is SqlLiteralExpr { Literal.Kind: LiteralKind.Null };

    /// <summary>
    /// Handles one level of negation, so -5 parses as -5. Float or money text such as "2.5" fails
    /// long.TryParse, as does a value outside the long range; both return false with value 0.
    /// </summary>
    private static bool TryReadIntegerLiteral(SqlExpr expression, out long value)
    {
        expression = expression.GetExpr();
        var negative = expression is SqlNegate;
        if (expression is SqlNegate negate)
        {
            expression = negate.Expr.GetExpr();
        }

        if (expression is SqlLiteralExpr
            {
                Literal.Kind: LiteralKind.Integer or LiteralKind.Float or LiteralKind.Money
            } literal)
        {
            var text = literal.Literal.Text;
            if (negative)
            {
                text = "-" + text;
            }

            return long.TryParse(
                text,
                NumberStyles.AllowLeadingSign,
                CultureInfo.InvariantCulture,
                out value);
        }

        value = 0;
        return false;
    }

    public static SqlFunctionExpr ConvertOperation(
        SqlExpr originalLeft,
        SqlExpr originalRight,
        SqlExpr convertedLeft,
        SqlExpr convertedRight,
        string functionName,
        TSqlToSnowContext context,
        IEwiProcessor ewiProcessor,
        bool binaryValuesAsBit = false)
    {
        // Each side is converted on its own, so one side can carry an issue while the other is
        // rewritten.
        var left = ConvertOperand(originalLeft, convertedLeft, context, out var leftIssue);
        var right = ConvertOperand(originalRight, convertedRight, context, out var rightIssue);
        if (binaryValuesAsBit)
        {
            left = AsBitDigit(originalLeft, left, leftIssue, context);
            right = AsBitDigit(originalRight, right, rightIssue, context);
        }

        var result = BuildOperation(left, right, functionName);
        AddIssue(result, leftIssue, context, ewiProcessor);
        // Equal issues are reported once, and two nulls are skipped by AddIssue.
        if (rightIssue != leftIssue)
        {
            AddIssue(result, rightIssue, context, ewiProcessor);
        }

        return result;
    }

    private static SqlExpr AsBitDigit(
        SqlExpr originalOperand,
        SqlExpr convertedOperand,
        IssueName? issue,
        TSqlToSnowContext context)
    {
        // Only a binary operand converted without an issue is cast to VARCHAR and passed to
        // AsDigit; any other operand is returned untouched.
        if (issue is null && IsBinary(originalOperand, context))
        {
            return TSqlBitCharacterRendering.AsDigit(Sql.ExplicitCast(
                convertedOperand,
                Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar))));
        }

        return convertedOperand;
    }

    public static SqlFunctionExpr BuildOperation(SqlExpr left, SqlExpr right, string functionName) =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)functionName),
            Sql.ArgumentList(
            [
                Sql.Argument(left),
                Sql.Argument(right)
            ]));

    private static void AddIssue(
        SqlFunctionExpr result,
        IssueName? issue,
        TSqlToSnowContext context,
        IEwiProcessor ewiProcessor)
    {
        if (issue is not { } value)
        {
            return;
        }

        ewiProcessor.AddEwiDecoration(result, context, value);
    }

    /// <summary>
    /// Produces TO_NUMBER('0' || HEX_ENCODE(operand), 'XXX'), which reads the hex text of the bytes
    /// back as a number.
    /// </summary>
    public static SqlExpr ToByteInteger(SqlExpr convertedOperand) =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"TO_NUMBER"),
            Sql.ArgumentList(
            [
                Sql.Argument(
                    Sql.Concatenation(
                        Sql.LiteralExpr((SqlLiteral)HexPrefix),
                        Sql.FunctionExpr(
                            Sql.SingleNameExpr((SqlIdent)"HEX_ENCODE"),
                            Sql.ArgumentList(
                            [
                                Sql.Argument(convertedOperand)
                            ])))),
                Sql.Argument(Sql.LiteralExpr((SqlLiteral)HexIntegerFormat))
            ]));
}
