using System;
using System.Globalization;
using System.Security.Cryptography;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Microsoft.Extensions.Logging.Abstractions;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.Parser;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.SymbolTable;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Estimates the widest value, in bytes, that an expression handed to a hashing function can carry.
/// </summary>
public static class TSqlHashBytesSourceWidth
{
    /// <summary>
    /// The widest width that a sized type can declare.
    /// </summary>
    public const long SizedTypeCap = 8000L;

    /// <summary>
    /// The length assumed for a string type declared without one, and the width reported for any
    /// other declared type.
    /// </summary>
    private const int UnsizedVarcharCastLength = 30;

    /// <summary>
    /// The bytes each character of a national literal or type takes.
    /// </summary>
    private const int NationalBytesPerCharacter = 2;

    /// <summary>
    /// The widest digest a hashing function returns.
    /// </summary>
    private const int MaxDigestBytes = SHA512.HashSizeInBytes;

    /// <summary>
    /// Marks a width too wide to be declared.
    /// </summary>
    private const long Unbounded = long.MaxValue;

    /// <summary>Whether <paramref name="expression"/>'s value is bounded within <see cref="SizedTypeCap"/>.</summary>
    public static bool RendersWithinSourceCap(SqlExpr expression, TSqlToSnowContext ctx) =>
        GetWidth(expression, ctx) is { } width && width <= SizedTypeCap;

    /// <summary>
    /// How wide <paramref name="expression"/>'s value can be.
    /// </summary>
    /// <remarks>
    /// Walks literals, casts to a declared type, string concatenations, a few functions and names
    /// whose type the symbol table records, and reports <c>null</c> for anything else.
    /// </remarks>
    /// <param name="expression">The expression to measure.</param>
    /// <param name="ctx">The translation context, whose symbol table resolves the value's declared type.</param>
    /// <returns>
    /// The widest the value can measure in bytes, <see cref="Unbounded"/> when it can exceed
    /// <see cref="SizedTypeCap"/>, or <c>null</c> when no bound was found.
    /// </returns>
    private static long? GetWidth(SqlExpr expression, TSqlToSnowContext ctx)
    {
        switch (expression.GetExpr())
        {
            // A national literal holds two bytes per character, so 'ab' unescapes to 2 characters
            // and measures 4 bytes.
            case SqlNLiteralExpr national:
                return Leaf(Unescape(national.GetLiteral()).Length * NationalBytesPerCharacter);

            // This case follows the national one, so a national literal is never measured here by
            // its written text at one byte per character.
            case SqlLiteralExpr literal:
                return GetLiteralWidth(literal);

            case SqlCastSpecification { Target: SqlCastTargetType { TypeTarget: SqlSimpleDataType declared } }:
                return GetDeclaredWidth(declared);

            // A cast to NStringType is measured by the expression it wraps, not by its target; the
            // SqlSimpleDataType case below would otherwise report it as Unbounded.
            case SqlExplicitCast { DataType.Value: SqlType.NString } stringCast:
                return GetStringCastWidth(stringCast, ctx);

            case SqlExplicitCast { DataType: SqlSimpleDataType declared }:
                return GetDeclaredWidth(declared);

            case SqlPlus plus:
                return Add(GetWidth(plus.Left, ctx), GetWidth(plus.Right, ctx));

            case SqlConcatenation concatenation:
                return Add(GetWidth(concatenation.Left, ctx), GetWidth(concatenation.Right, ctx));

            case SqlFunctionExpr function:
                return GetFunctionWidth(function, ctx);

            case SqlExprName name:
                // Only a name typed as a varying character type gets a width; every other name
                // reports no bound.
                return GetVarcharRuntimeNameWidth(name, ctx);

            default:
                return null;
        }
    }

    /// <summary>
    /// Measures a name whose type is a varying character type: a sized one carries its declared
    /// length, an unsized or oversized one is <see cref="Unbounded"/>, and every other name reports
    /// no bound.
    /// </summary>
    private static long? GetVarcharRuntimeNameWidth(SqlExprName name, TSqlToSnowContext ctx)
    {
        var symbolKey = TSqlTypeSolver.Instance.KeyFactory.CreateKey(name.GetName());
        // A lazy column's type is not resolved here; it reports no bound instead.
        if (ctx.SymbolResolver.GetSymbol(symbolKey) is ILazyColumn)
        {
            return null;
        }

        var symbolType = TSqlTypeSolver.Instance.GetType(name, key => ctx.SymbolResolver.GetSymbol(key));

        // When the symbol table gives no type, a column type recorded through ALTER TABLE is
        // tried.
        symbolType ??= TSqlHashBytesAlterTableColumn.GetType(name, ctx);

        switch (symbolType?.Value)
        {
            // A sized varchar within the cap carries its declared length; an unsized one, or one
            // longer than 8000, falls to the next case as Unbounded.
            case SqlType.CharacterVarying or SqlType.Varchar
                when symbolType.Size is { HasPrecision: true, Precision: var precision } && precision <= SizedTypeCap:
                return Leaf(precision);

            case SqlType.CharacterVarying or SqlType.Varchar:
                return Unbounded;

            default:
                return null;
        }
    }

    /// <summary>
    /// Measures a literal: a hexadecimal one by the bytes its digits spell, a quoted one by its
    /// unescaped characters, and any other by its written text.
    /// </summary>
    private static long? GetLiteralWidth(SqlLiteralExpr literal)
    {
        var text = literal.Literal.Text;
        if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
        {
            // Two hex digits spell one byte, so 0x0A0B measures (6 - 2) / 2 = 2 bytes. An odd
            // digit count rounds down.
            return Leaf((text.Length - 2) / 2);
        }

        // Only a literal quoted on both ends is unescaped; a number such as 12345 is measured by
        // its 5 written characters.
        return text is ['\'', .., '\'']
            ? Leaf(Unescape(text[1..^1]).Length)
            : text.Length;
    }

    /// <summary>
    /// Measures a <c>CAST</c>/<c>CONVERT</c> target type by its declared length.
    /// </summary>
    /// <remarks>
    /// A character or binary type without an explicit length is taken as
    /// <see cref="UnsizedVarcharCastLength"/> long. Each character of a national type takes
    /// <see cref="NationalBytesPerCharacter"/> bytes. Any other type reports
    /// <see cref="UnsizedVarcharCastLength"/>.
    /// </remarks>
    private static long? GetDeclaredWidth(SqlSimpleDataType declaredType)
    {
        switch (declaredType.Value)
        {
            case SqlType.NString:
                return Unbounded;

            case SqlType.BinaryType or SqlType.Character or SqlType.CharacterVarying
                or SqlType.Varbinary or SqlType.Varchar
                or SqlType.NationalCharacter or SqlType.NationalCharacterVarying or SqlType.NChar or SqlType.NVarchar:
                var bytesPerCharacter = declaredType.Value is
                        SqlType.NationalCharacter or SqlType.NationalCharacterVarying or SqlType.NChar or SqlType.NVarchar
                    ? NationalBytesPerCharacter
                    : 1L;

                // The declared length is scaled by bytes per character, so NVARCHAR(10) gives 20
                // bytes and NCHAR(5000) gives 10000, which Leaf turns into Unbounded. An unread
                // length reports no bound.
                return TSqlDataTypeSizeUtils.TryGetDeclaredLength(declaredType, UnsizedVarcharCastLength, out var defaultCharacterLength)
                    ? defaultCharacterLength == Unbounded
                        ? Unbounded
                        : Leaf(defaultCharacterLength * bytesPerCharacter)
                    : null;

            default:
                return UnsizedVarcharCastLength;
        }
    }

    /// <summary>
    /// Measures a cast by the expression it wraps, unwrapping an argument first.
    /// </summary>
    private static long? GetStringCastWidth(SqlExplicitCast stringCast, TSqlToSnowContext ctx)
    {
        // A cast whose operand is wrapped as an argument is unwrapped first, so the inner
        // expression is measured.
        return stringCast.Expr is SqlArgumentBase argument
            ? GetWidth(argument.GetExpression(), ctx)
            : GetWidth(stringCast.Expr, ctx);
    }

    /// <summary>The width of <paramref name="function"/>'s result, or <c>null</c> when it reports none.</summary>
    private static long? GetFunctionWidth(SqlFunctionExpr function, TSqlToSnowContext ctx)
    {
        if (TSqlFunctionIdentity.HasDirectConvertedName(function, "HASHBYTES")
            || TSqlFunctionIdentity.HasDirectConvertedName(function, "MD5_BINARY")
            || TSqlFunctionIdentity.HasDirectConvertedName(function, "SHA1_BINARY")
            || TSqlFunctionIdentity.HasDirectConvertedName(function, "SHA2_BINARY")
            || TSqlFunctionIdentity.HasDirectConvertedName(function, "TO_BINARY"))
        {
            // A digest or binary result is bounded by the widest digest, whatever the algorithm.
            return MaxDigestBytes;
        }

        if (TSqlFunctionIdentity.HasDirectConvertedName(function, "CONCAT"))
        {
            return Combine(function, ctx, Add);
        }

        if (TSqlFunctionIdentity.HasDirectConvertedName(function, "COALESCE")
            || TSqlFunctionIdentity.HasDirectConvertedName(function, "NVL"))
        {
            return Combine(function, ctx, Widest);
        }

        if (TSqlFunctionIdentity.HasDirectConvertedName(function, "REPLICATE")
            || TSqlFunctionIdentity.HasDirectConvertedName(function, "REPEAT"))
        {
            return GetRepetitionWidth(function, ctx);
        }

        return null;
    }

    /// <summary>Folds every argument's width with <paramref name="fold"/>, in argument order.</summary>
    private static long? Combine(SqlFunctionExpr function, TSqlToSnowContext ctx, Func<long?, long?, long?> fold)
    {
        // With no arguments the fold never runs, so there is no bound; with one argument its own
        // width is kept unchanged.
        long? width = null;
        var first = true;

        foreach (var argumentBase in function.ArgumentList.Arguments)
        {
            if (argumentBase is not SqlArgument argument)
            {
                // A named or other non-plain argument cannot be measured, so the whole call
                // reports no bound.
                return null;
            }

            var argumentWidth = GetWidth(argument.Expr, ctx);
            if (first)
            {
                width = argumentWidth;
                first = false;
                continue;
            }

            width = fold(width, argumentWidth);
        }

        return width;
    }

    /// <summary>
    /// Measures <c>REPLICATE(text, count)</c> as <em>count</em> times <em>text</em>, and declines
    /// anything but exactly two arguments with an integral-literal count.
    /// </summary>
    private static long? GetRepetitionWidth(SqlFunctionExpr function, TSqlToSnowContext ctx)
    {
        // The count must be an unsigned integral literal: NumberStyles.None rejects a sign, spaces
        // and decimals, so REPLICATE(x, -1) or REPLICATE(x, @n) reports no bound.
        if (function.ArgumentList.Arguments.Count != 2
            || Miberia.Snow.Common.FunctionArgumentUtils.GetArgumentAt<SqlArgument>(function, 0) is not { } input
            || Miberia.Snow.Common.FunctionArgumentUtils.GetArgumentAt<SqlArgument>(function, 1) is not
                { Expr: SqlLiteralExpr { Literal.Text: var countText } }
            || !long.TryParse(countText, NumberStyles.None, CultureInfo.InvariantCulture, out var count))
        {
            return null;
        }

        var inputWidth = GetWidth(input.Expr, ctx);

        // An unmeasured or Unbounded input is passed through, so it is never multiplied.
        if (inputWidth is null or Unbounded)
        {
            return inputWidth;
        }

        // A product over the cap becomes null through Size, not Unbounded; REPLICATE('ab', 5000)
        // gives 10000 and so reports no bound.
        return Size(inputWidth.Value * count);
    }

    /// <summary>A sum of two widths: <c>Unbounded</c> while either is unmeasurable, else their total.</summary>
    private static long? Add(long? left, long? right)
    {
        if (left is null || right is null)
        {
            return null;
        }

        // A sum over the cap is null through Size, so 5000 + 5000 reports no bound, while a single
        // Unbounded operand keeps the sum Unbounded.
        return left == Unbounded || right == Unbounded ? Unbounded : Size(left.Value + right.Value);
    }

    /// <summary>The greater of two widths, so a <c>COALESCE</c> bounds an operand of either.</summary>
    private static long? Widest(long? left, long? right)
    {
        if (left is null || right is null)
        {
            return null;
        }

        // Unbounded is long.MaxValue, so both sides are compared to it before Math.Max.
        return left is Unbounded || right is Unbounded ? Unbounded : Math.Max(left.Value, right.Value);
    }

    /// <summary>
    /// Keeps a width only when it can be declared, leaving an over-cap total as <c>null</c>.
    /// </summary>
    private static long? Size(long bytes) => bytes <= SizedTypeCap ? bytes : null;

    /// <summary>For a single expression, marks a width the declared type cannot hold as <see cref="Unbounded"/>.</summary>
    private static long? Leaf(long bytes) => bytes <= SizedTypeCap ? bytes : Unbounded;

    /// <summary>
    /// Reverses the doubled quotes Transact-SQL uses to escape them inside a literal, so a value
    /// whose encoded width is measured is the one it actually holds.
    /// </summary>
    private static string Unescape(string text) => text.Replace("''", "'", StringComparison.Ordinal);
}
