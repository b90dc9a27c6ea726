using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Frozen;
using System.Linq;
using System.Text;

namespace Miberia.Snow.RSToSnow.DataTypes;

/// <summary>
/// Builds the expressions that limit a value to the declared width of an RS <c>VARCHAR</c> cast, as used by
/// <see cref="RSVarcharWidthCastSpecificationReplacer"/> and <see cref="RSVarcharWidthExplicitCastReplacer"/>.
/// </summary>
public static class RSVarcharWidthCutBuilder
{
    /// <summary>
    /// Matches an incomplete UTF-8 sequence at the end of the hex text: a lead byte of a two, three
    /// or four byte sequence followed by fewer continuation bytes than it needs.
    /// </summary>
    private const string IncompleteTrailingCharacterPattern = @"([C-D][0-9A-F]|E[0-9A-F]([89AB][0-9A-F])?|F[0-7]([89AB][0-9A-F]){0,2})$";
    private const int HexDigitsPerByte = 2;

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private static readonly FrozenSet<SqlType> VaryingCharacterTypes = FrozenSet.ToFrozenSet(new[]
    {
        SqlType.NVarchar,
        SqlType.Varchar
    });

    private static readonly FrozenSet<SqlType> FixedCharacterTypes = FrozenSet.ToFrozenSet(new[] { SqlType.NChar });

    /// <summary>
    /// Reads the declared width of a varying-length character type that has a size and no scale.
    /// </summary>
    public static bool TryGetWidth(SqlDataType dataType, out int width)
    {
        width = 0;

        var size = dataType switch
        {
            SqlSimpleDataType { DataTypeSize.HasValue: true } simple => simple.DataTypeSize.Value,
            SqlCharacterVaryingType { Size.HasValue: true } varying => varying.Size.Value,
            _ => null
        };

        // Only a varying type with a whole-number size and no scale gives a width; fixed types and
        // sizes that do not parse are skipped.
        if (size is not null && IsVaryingCharacterType(dataType)
                && size.Scale is { HasValue: false }
                && int.TryParse(size.TypePrecision?.GetPrecisionValue(), out width))
        {
            // A zero or negative width is refused, so a cut never asks for an empty or negative
            // length.
            return width > 0;
        }

        return false;
    }

    public static RSVarcharWidthCutKind Classify(SqlExpr operand, int width, RSToSnowContext ctx)
    {
        // A NULL operand needs no cut.
        if (ExpressionUtils.IsNullExpression(operand))
        {
            return RSVarcharWidthCutKind.None;
        }

        if (operand is SqlLiteralExpr
            {
                Literal.Kind: LiteralKind.String or LiteralKind.String or LiteralKind.NLiteral
            } literal)
        {
            // A literal is measured exactly, so it may need no cut at all.
            return ClassifyLiteral(LiteralEmitterUtils.RemoveQuotes(literal.Literal.Text), width);
        }

        // A value cast to a varying character type is text already, so LEFT can cut it without
        // another cast.
        if (IsCharacterCast(operand))
        {
            return RSVarcharWidthCutKind.UnverifiedCharacters;
        }

        var type = ctx.TypeSolver.GetType(operand, symbolKey => ctx.SymbolResolver.GetSymbol(symbolKey), null, true);

        // VarCharRSDyn is tested here and also by the set lookup, so either check alone covers it.
        if (type is not null
            && (type.Value == SqlType.Varchar || VaryingCharacterTypes.Contains(type.Value) || FixedCharacterTypes.Contains(type.Value)))
        {
            return RSVarcharWidthCutKind.UnverifiedCharacters;
        }

        // An operand of unknown or non-character type is cast to NVARCHAR before LEFT cuts it.
        return RSVarcharWidthCutKind.UnverifiedText;
    }

    /// <summary>
    /// Whether a cut of the given kind may differ from the source for text outside ASCII.
    /// </summary>
    public static bool MayDifferForNonAscii(RSVarcharWidthCutKind kind)
        => kind is RSVarcharWidthCutKind.UnverifiedCharacters or RSVarcharWidthCutKind.UnverifiedText;

    public static SqlExpr CreateCut(RSVarcharWidthCutKind kind, SqlExpr operand, int width)
    {
        return kind switch
        {
            RSVarcharWidthCutKind.Characters or RSVarcharWidthCutKind.UnverifiedCharacters
                => CreateLeft(operand, width),
            RSVarcharWidthCutKind.UnverifiedText
                => CreateLeft(
                    Sql.CastSpecification(
                        Sql.CastOperand(operand),
                        Sql.CastTargetType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.NVarchar), null))),
                    width),
            _ => CreateByteCut(operand, width)
        };
    }

    /// <summary>
    /// HEX_ENCODE yields two hexadecimal digits per byte, so the cut leaves <paramref name="width"/> whole
    /// bytes, and the regular expression removes an incomplete UTF-8 sequence at the end, which
    /// HEX_DECODE_STRING could not read.
    /// </summary>
    public static SqlExpr CreateByteCut(SqlExpr operand, int width)
    {
        var encoded = CreateFunction("HEX_ENCODE", operand);
        // Two hex digits per byte: width 5 keeps the first 10 hex digits, which is 5 bytes.
        var cut = CreateFunction("LEFT", encoded, Sql.SignedNumericLiteral(width * HexDigitsPerByte));
        // Removing the partial sequence can leave fewer than width bytes, but never more.
        var cleaned = CreateFunction("REGEXP_REPLACE", cut, Sql.LiteralExpr(Sql.Literal(IncompleteTrailingCharacterPattern)), Sql.LiteralExpr(Sql.Literal(string.Empty)));

        return CreateFunction("HEX_DECODE_STRING", cleaned);
    }

    /// <summary>
    /// Measures the text in UTF-8 bytes, so each byte of a character outside ASCII counts toward the width.
    /// </summary>
    public static RSVarcharWidthCutKind ClassifyLiteral(string text, int width)
    {
        // The byte count is the measure: "é" is one character but two UTF-8 bytes, so it does not
        // fit in width 1.
        if (Encoding.UTF8.GetByteCount(text) <= width)
        {
            return RSVarcharWidthCutKind.None;
        }

        // A cut by characters is used only for pure ASCII with no backslash, where one character
        // is one byte; a backslash may begin an escape, so that text is cut by bytes.
        return text.All(character => character <= 0x7F && character != '\\')
            ? RSVarcharWidthCutKind.Characters
            : RSVarcharWidthCutKind.Bytes;
    }

    private static bool IsVaryingCharacterType(SqlDataType dataType)
        => dataType is not null && (dataType.Value == SqlType.Varchar || VaryingCharacterTypes.Contains(dataType.Value));

    /// <summary>
    /// Whether the operand is a cast to a varying-length character type.
    /// </summary>
    private static bool IsCharacterCast(SqlExpr operand)
        => operand switch
        {
            SqlParenthesizedExpr { Expr.Count: 1 } inner => IsCharacterCast(inner.Expr.First),
            SqlExplicitCast cast => IsVaryingCharacterType(cast.DataType),
            SqlCastSpecification { Target: SqlCastTargetType target } => IsVaryingCharacterType(target.TypeTarget),
            _ => false
        };

    private static SqlExpr CreateLeft(SqlExpr operand, int width)
    {
        return CreateFunction("LEFT", operand, Sql.SignedNumericLiteral(width));
    }

    private static SqlFunctionExpr CreateFunction(string name, params SqlExpr[] arguments)
    {
        // Every argument is wrapped as a plain positional argument, in the given order.
        var argumentList = Sql.ArgumentList(System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(arguments, argument => (SqlArgumentBase)Sql.Argument(argument))));

        return Sql.FunctionExpr(Sql.SingleNameExpr(name), argumentList);
    }
}
