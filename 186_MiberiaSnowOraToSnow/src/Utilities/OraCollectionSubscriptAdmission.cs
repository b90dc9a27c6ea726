using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using System;
using System.Collections.Frozen;
using System.Globalization;
using System.Linq;

namespace Miberia.Snow.OraToSnow.Utilities;

/// <summary>
/// Decides whether a collection subscript is provably an integer position. The admitted
/// shapes are:
/// <list type="bullet">
/// <item>integer literals;</item>
/// <item>a single parenthesized operand;</item>
/// <item>sign, sum and difference operators over admitted operands;</item>
/// <item>a size method of the subscripted collection itself;</item>
/// <item>a variable, constant or parameter declared with an integral type.</item>
/// </list>
/// </summary>
public static class OraCollectionSubscriptAdmission
{
    /// <summary>
    /// Type names that are integral whatever their size.
    /// </summary>
    private static readonly FrozenSet<string> IntegralTypeNames =
        new[] { "INT", "INTEGER", "SMALLINT", "PLS_INTEGER", "BINARY_INTEGER", "NATURAL" }
            .ToFrozenSet(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Declared types whose scale <i>defaults to zero</i> when it is omitted.
    /// </summary>
    private static readonly FrozenSet<string> ScaleDefaultsToZeroTypeNames =
        new[] { "DEC", "DECIMAL", "NUMERIC" }.ToFrozenSet(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Declared types that are integral only when a zero scale or a precision is recorded.
    /// </summary>
    private static readonly FrozenSet<string> ScaleRequiredTypeNames =
        new[] { "NUMBER" }.ToFrozenSet(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Bound on the recursion depth through nested operand expressions.
    /// </summary>
    private const int MaxOperandDepth = 16;

    /// <summary>
    /// True when <paramref name="subscript"/> is provably an integer position into
    /// <paramref name="collectionName"/>.
    /// </summary>
    public static bool IsAddressedIntegerProven(SqlExpr subscript, string collectionName, IAnsiSymbolResolver symbolResolver)
    {
        return IsAddressedIntegerProven(subscript, collectionName, symbolResolver, MaxOperandDepth);
    }

    private static bool IsAddressedIntegerProven(
        SqlExpr subscript,
        string collectionName,
        IAnsiSymbolResolver symbolResolver,
        int remainingDepth)
    {
        // A null subscript or an exhausted depth budget counts as unproven, never as an error.
        if (subscript == null || remainingDepth <= 0)
        {
            return false;
        }

        // The host-parameter wrapper is stripped first so a bound variable is matched as a plain
        // name.
        SqlExpr unwrapped = OraCollectionHelper.UnwrapHostName(subscript);

        switch (unwrapped)
        {
            // An integer literal, bare or wrapped in a single pair of parentheses.
            case SqlLiteralExpr literal:
                return IsPlainDecimalLiteral(literal);
            // Only a parenthesized list with exactly one expression is admitted; a tuple such as
            // (1, 2) is not.
            case SqlParenthesizedExpr { Expr: { Count: 1, First: not null and var inner } }:
                return IsAddressedIntegerProven(inner, collectionName, symbolResolver, remainingDepth - 1);

            // Sign operators over an admitted operand.
            case SqlNegate negate:
                return IsAddressedIntegerProven(negate.Expr, collectionName, symbolResolver, remainingDepth - 1);
            case SqlPositive positive:
                return IsAddressedIntegerProven(positive.Expr, collectionName, symbolResolver, remainingDepth - 1);

            // Sums and differences whose operands are both admitted.
            case SqlPlus plus:
                // Each operand gets its own depth budget, so the bound limits nesting depth, not
                // total operand count.
                return IsAddressedIntegerProven(plus.Left, collectionName, symbolResolver, remainingDepth - 1)
                    && IsAddressedIntegerProven(plus.Right, collectionName, symbolResolver, remainingDepth - 1);
            case SqlMinus minus:
                return IsAddressedIntegerProven(minus.Left, collectionName, symbolResolver, remainingDepth - 1)
                    && IsAddressedIntegerProven(minus.Right, collectionName, symbolResolver, remainingDepth - 1);

            // A size method of the very collection the subscript addresses.
            case SqlMemberAccessExpr boundMethod:
                // A size method of some other collection is refused, because its value says
                // nothing about this collection's range.
                return IsSynthesizedCollectionBound(boundMethod, collectionName);

            // A name declared with an integral type.
            case SqlSingleNameExpr typedName:
                return IsProvenIntegralName(typedName, symbolResolver);

            default:
                return false;
        }
    }

    /// <summary>
    /// An integer-kind literal whose text parses as a decimal number, with an optional
    /// leading sign and decimal point.
    /// </summary>
    private static bool IsPlainDecimalLiteral(SqlLiteralExpr literal)
    {
        var isNumericKind =
            literal.Literal.Kind == LiteralKind.Integer ||
            literal.Literal.Kind == LiteralKind.UnsignedInteger;

        // This checks the text's form, not its range. A value beyond decimal's range fails
        // TryParse and is refused.
        return isNumericKind
            && decimal.TryParse(
                literal.Literal.Text,
                NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                CultureInfo.InvariantCulture,
                out _);
    }

    /// <summary>
    /// True when <paramref name="name"/> resolves to a variable, constant or parameter whose
    /// <b>declared</b> type is integral.
    /// </summary>
    private static bool IsProvenIntegralName(SqlSingleNameExpr name, IAnsiSymbolResolver symbolResolver)
    {
        return TryGetDeclaredNameType(name, symbolResolver, out var declaredType)
            && IsProvenIntegralDeclaration(declaredType);
    }

    /// <summary>
    /// Reads the <b>declared</b> type of a single-part name that resolves to a local variable,
    /// a parameter or a constant.
    /// </summary>
    public static bool TryGetDeclaredNameType(
        SqlSingleNameExpr name,
        IAnsiSymbolResolver symbolResolver,
        out SqlSymbolType declaredType)
    {
        declaredType = null;

        // Qualified names such as pkg.var are refused; only single-part names are looked up.
        if (name.Names.Count() != 1)
        {
            return false;
        }

        ISqlTypeSymbol symbol = symbolResolver.GetSymbol<ISqlTypeSymbol>(name.GetName(NameFormat.Unquoted));

        // Columns, functions and other symbols are refused even when their type is integral.
        if (symbol is not (ILocalVariableSymbol or IParameterSymbol or IOraConstantSymbol))
        {
            return false;
        }

        declaredType = symbol.Type;
        return true;
    }

    /// <summary>
    /// True when a <b>declared type</b> admits no fraction. A recorded non-zero scale always
    /// rejects the type.
    /// </summary>
    public static bool IsProvenIntegralDeclaration(SqlSymbolType declaredType)
    {
        string typeName = declaredType?.Name;

        if (typeName == null)
        {
            return false;
        }

        var size = declaredType.Size;

        // A recorded non-zero scale rejects every type name, including DECIMAL(10,2).
        if (size is { HasScale: true, Scale: not 0 })
        {
            return false;
        }

        // NUMBER needs a recorded precision or scale because bare NUMBER holds fractions;
        // NUMBER(10) qualifies, NUMBER does not.
        return IntegralTypeNames.Contains(typeName)
            || ScaleDefaultsToZeroTypeNames.Contains(typeName)
            || (ScaleRequiredTypeNames.Contains(typeName) && size is { HasScale: true } or { HasPrecision: true });
    }

    /// <summary>
    /// A size method access, such as <c>v_vertice.count</c>, whose owner is the collection
    /// that the subscript addresses.
    /// </summary>
    private static bool IsSynthesizedCollectionBound(SqlMemberAccessExpr boundMethod, string collectionName)
    {
        // An empty collection name never matches, so a size method is only admitted when the
        // subscripted collection is known.
        return !string.IsNullOrEmpty(collectionName)
            && OraCollectionSizeMethodUtils.IsCollectionSizeMethodName(boundMethod.Member.GetName(NameFormat.RequiresQuotes))
            && boundMethod.GetOwnerName(NameFormat.Unquoted).Equals(collectionName, StringComparison.OrdinalIgnoreCase);
    }
}
