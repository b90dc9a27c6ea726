namespace Miberia.Snow.TSqlToSnow.Utils;

using System;
using System.Collections.Generic;
using System.Globalization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

/// <summary>
/// T-SQL character storage into a destination with a finite declared length:
/// character values that may be longer than the declaration are cut with
/// LEFT before they reach the receiving variable or slot.
/// </summary>
public static class TSqlCharacterStoreTruncation
{
    // Largest declared length treated as finite.
    private const long MaxFiniteLength = 8000;

    // The declared length of sysname.
    private const long SysnameLength = 128;

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    // Character and national character types.
    private static readonly HashSet<SqlType> VaryingCharacterTypes =
    [
        SqlType.Char,
        SqlType.Varchar,
        SqlType.Varchar,
        SqlType.NChar,
        SqlType.NVarchar,
        SqlType.NVarchar,
    ];

    /// <summary>
    /// Store targets also include binary, xml and timestamp types, so these are cut as well; the
    /// CAST length check uses only the character set above.
    /// </summary>
    private static readonly HashSet<SqlType> StoreCharacterTypes =
        [.. VaryingCharacterTypes, SqlType.Binary, SqlType.Varbinary, SqlType.Xml, SqlType.Timestamp];

    /// <summary>
    /// Wraps the produced value for storage in the local variable
    /// <paramref name="variableName"/> when its declared type is finite and
    /// the source may be longer. Unresolved variables leave the value
    /// unchanged.
    /// </summary>
    public static SqlExpr WrapStoredValue(
        SqlExpr transformed,
        SqlExpr source,
        string variableName,
        TSqlToSnowContext ctx,
        SqlSelect select = null)
    {
        // A null source, an empty name, or a name that does not resolve to a local variable leaves
        // the value as it was.
        if (source is not null
            && !string.IsNullOrEmpty(variableName)
            && ctx.SymbolResolver.GetSymbol<ILocalVariableSymbol>(variableName) is ILocalVariableSymbol target)
        {
            return WrapStoredValue(transformed, source, target.Type, ctx, select);
        }

        return transformed;
    }

    /// <summary>
    /// Wraps the produced value for storage in a slot of the explicit type
    /// <paramref name="targetType"/> when that type has a finite length and
    /// the source may be longer.
    /// </summary>
    public static SqlExpr WrapStoredValue(
        SqlExpr transformed,
        SqlExpr source,
        SqlSymbolType targetType,
        TSqlToSnowContext ctx,
        SqlSelect select = null)
    {
        if (FiniteLength(targetType, StoreCharacterTypes) is long finite
            && MayExceed(source, finite, select, ctx))
        {
            return Left(transformed, finite);
        }

        return transformed;
    }

    /// <summary>
    /// The finite length of the character type an explicit CAST changes to,
    /// or null when the target is not a finite character type.
    /// </summary>
    public static long? CastLength(ISqlDataType targetType)
        => FiniteLength(TSqlTypeAnalyzer.Instance.CreateType(targetType), VaryingCharacterTypes);

    /// <summary>Whether a value stored into <paramref name="targetType"/> is cut to a finite declared length.</summary>
    public static bool CanTruncateOnStore(SqlSymbolType targetType)
        => FiniteLength(targetType, StoreCharacterTypes) is not null;

    /// <summary>
    /// Whether the stored character value can be longer than
    /// <paramref name="length"/>: NULL and non-character values never are,
    /// and values of unknown length are left unchanged.
    /// </summary>
    public static bool MayExceed(
        SqlExpr source,
        long length,
        SqlSelect select,
        TSqlToSnowContext ctx)
    {
        // Parentheses are stripped first so that (('abc')) is judged as the literal 'abc'.
        SqlExpr operand = TSqlSessionOptionRewriteAdmission.Unparenthesize(source);
        if (ExpressionUtils.IsNullExpression(operand)
            || !IsCharacterValue(operand, select, ctx))
        {
            return false;
        }

        // An unknown maximum (null) means no cut. A cut happens only when the bound is provably
        // longer, e.g. a 10-character value stored into length 5.
        return MaxLength(operand, select, ctx) is { } maximum
               && maximum > length;
    }

    /// <summary>
    /// The store rewrite for a type already resolved by the analyzer, used
    /// where no source expression carries the type. Only character types
    /// declared longer than the target are cut.
    /// </summary>
    public static SqlExpr WrapStoredValue(
        SqlExpr transformed,
        SqlSymbolType sourceType,
        SqlSymbolType targetType)
    {
        if (FiniteLength(targetType, StoreCharacterTypes) is long finite
            && MayExceed(sourceType, finite))
        {
            return Left(transformed, finite);
        }

        return transformed;
    }

    /// <summary>
    /// LEFT(value, length).
    /// </summary>
    public static SqlExpr Left(SqlExpr value, long length)
    {
        // The length is formatted with the invariant culture so the literal never picks up locale
        // digit grouping.
        List<SqlArgumentBase> arguments =
        [
            Sql.Argument(value),
            Sql.Argument(Sql.LiteralExpr(
                Sql.Literal(
                    length.ToString(CultureInfo.InvariantCulture),
                    LiteralKind.Int))),
        ];

        return Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"LEFT"),
            Sql.ArgumentList(arguments));
    }

    private static long? FiniteLength(SqlSymbolType type, HashSet<SqlType> characterTypes)
    {
        // Only a positive declared length up to 8000 counts as finite. MAX types, which have no
        // precision, and anything larger return null, so they are never cut.
        return type is not null
               && characterTypes.Contains(type.Value)
               && type.Size is { HasPrecision: true } size
               && size.Precision > 0
               && size.Precision <= MaxFiniteLength
            ? size.Precision
            : null;
    }

    private static bool MayExceed(SqlSymbolType type, long length)
    {
        return TSqlBitCharacterRendering.IsCharacter(type)
               && DeclaredLength(type) is { } declared
               && declared > length;
    }

    private static bool IsCharacterValue(
        SqlExpr value,
        SqlSelect select,
        TSqlToSnowContext ctx)
    {
        switch (value)
        {
            case SqlLiteralExpr or SqlNLiteralExpr:
                // A literal counts as a character value only if it parses as a string literal, so
                // numeric literals are excluded.
                return TSqlStringLiteral.TryGetValue(value, out _);
            case SqlPlus plus:
                // Each operand is passed as both its original and its converted form.
                return TSqlPlusSemantics.IsCharacterConcatenation(
                    plus.Left,
                    plus.Left,
                    plus.Right,
                    plus.Right,
                    ctx);
            case SqlFunctionExpr function:
                // Functions that read a scalar subquery are never treated as character values, so
                // their result is never cut here.
                if (ReadsSubquery(function))
                {
                    return false;
                }

                if (PrecedenceTypedValues(function) is { } branches)
                {
                    // An empty list means every value argument was an untyped NULL or an argument
                    // was malformed. That is not a character value.
                    return branches.Count > 0
                           && branches.TrueForAll(
                               item => IsCharacterValue(item, select, ctx));
                }

                if (NullReplacementValues(function) is { } replacements)
                {
                    return replacements.Count > 0
                           && replacements.TrueForAll(
                               item => IsCharacterValue(item, select, ctx));
                }

                return TSqlBitCharacterRendering.IsCharacter(
                    TSqlBitCharacterRendering.ResolveType(function, ctx));
            case SqlExprName or SqlCastSpecification:
                return TSqlBitCharacterRendering.IsCharacter(
                    ResolveType(value, select, ctx));
            default:
                return false;
        }
    }

    private static long? MaxLength(
        SqlExpr expr,
        SqlSelect select,
        TSqlToSnowContext ctx)
    {
        SqlExpr value = TSqlSessionOptionRewriteAdmission.Unparenthesize(expr);
        switch (value)
        {
            case SqlLiteralExpr literal:
                // A literal that does not parse as a string gives no length, for example a number.
                return TSqlStringLiteral.TryGetValue(literal, out _)
                    ? TSqlStringLiteral.ReadValue(
                        literal.GetLiteral(LiteralFormat.Unquoted)).Length
                    : null;
            case SqlNLiteralExpr nLiteral:
                return TSqlStringLiteral.ReadValue(
                    nLiteral.GetLiteral(LiteralFormat.Unquoted)).Length;
            case SqlPlus
                {
                    Left: var left,
                    Right: var right,
                }:
            {
                // Concatenation is bounded by the sum, e.g. 'ab' + a varchar(10) gives 12. If
                // either side is unknown, the whole is unknown.
                return MaxLength(left, select, ctx) is { } leftLength
                       && MaxLength(right, select, ctx) is { } rightLength
                    ? leftLength + rightLength
                    : null;
            }
            case SqlFunctionExpr function:
            {
                if (PrecedenceTypedValues(function) is { } branches)
                {
                    long? maximum = null;
                    foreach (SqlExpr item in branches)
                    {
                        if (MaxLength(
                                item,
                                select,
                                ctx) is not { } itemLength)
                        {
                            // If one branch has no known length the result is unknown. Otherwise
                            // the result is the longest branch.
                            return null;
                        }

                        maximum = Math.Max(maximum ?? 0, itemLength);
                    }

                    return maximum;
                }

                return DeclaredLength(ResolveType(value, select, ctx));
            }
            case SqlExprName or SqlCastSpecification:
                return DeclaredLength(ResolveType(value, select, ctx));
            default:
                return null;
        }
    }

    private static long? DeclaredLength(SqlSymbolType type)
    {
        // sysname carries no size of its own, so it is given its fixed length of 128.
        return type?.Value == SqlType.SysName
            ? SysnameLength
            : type?.Size is { HasPrecision: true } size && size.Precision > 0
                ? size.Precision
                : null;
    }

    private static List<SqlExpr> PrecedenceTypedValues(SqlFunctionExpr function)
    {
        if (TSqlFunctionIdentity.HasDirectAsciiName(function, "COALESCE"))
        {
            // Every COALESCE argument is a candidate result. For IIF the condition is skipped, and
            // for CHOOSE the index is skipped.
            return ValueArguments(function, 0);
        }

        if (TSqlFunctionIdentity.HasDirectAsciiName(function, "IIF")
            || TSqlFunctionIdentity.HasDirectAsciiName(function, "CHOOSE"))
        {
            return ValueArguments(function, 1);
        }

        return null;
    }

    /// <summary>
    /// The value operands of ISNULL(expression, substitute), or null for any
    /// other function.
    /// </summary>
    private static List<SqlExpr> NullReplacementValues(SqlFunctionExpr function)
    {
        return !TSqlFunctionIdentity.HasDirectAsciiName(function, "ISNULL")
            ? null
            : ValueArguments(function, 0);
    }

    private static List<SqlExpr> ValueArguments(SqlFunctionExpr function, int firstValue)
    {
        List<SqlExpr> values = [];
        for (int index = firstValue;
             index < function.ArgumentList.Arguments.Count;
             index++)
        {
            if (function.ArgumentList.Arguments[index] is not SqlArgument
                {
                    Expr: { } expr,
                })
            {
                // A non-plain argument makes the whole list empty, and callers treat an empty list
                // as no character value.
                return [];
            }

            SqlExpr value = TSqlSessionOptionRewriteAdmission.Unparenthesize(expr);
            // Untyped NULL arguments add nothing to the type or length and are dropped.
            if (!ExpressionUtils.IsUntypedNullLiteral(value))
            {
                values.Add(value);
            }
        }

        return values;
    }

    /// <returns>
    /// True when any argument is a scalar subquery.
    /// </returns>
    private static bool ReadsSubquery(SqlFunctionExpr function)
    {
        foreach (var argument in function.ArgumentList.Arguments)
        {
            if (argument is SqlArgument
                {
                    Expr: { } expr,
                }
                && TSqlSessionOptionRewriteAdmission.Unparenthesize(expr)
                    is SqlSubQuery)
            {
                return true;
            }
        }

        return false;
    }

    private static SqlSymbolType ResolveType(
        SqlExpr value,
        SqlSelect select,
        TSqlToSnowContext ctx)
    {
        // Plain column names resolve only against the projection of the given select. Without a
        // select they have no type. @variables resolve directly.
        if (value is SqlExprName
            && value is not TSqlAtNameExpr)
        {
            return select is null
                ? null
                : TSqlBitCharacterRendering.ResolveProjectedType(value, select, ctx);
        }

        return TSqlBitCharacterRendering.ResolveType(value, ctx);
    }
}
